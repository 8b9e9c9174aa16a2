/*
 * Base for the game's HTTP GET requests: SendGet starts an asynchronous HttpWebRequest, and
 * ReadCallback reads the reply on a worker thread. It hands the text, tagged with the subclass's
 * _type, to HttpMgr's queue. HttpMgr later routes the text back to the instance registered under
 * that _type by calling ExecuteJosnOk or ExecuteJosnError. Subclasses set _type in their
 * constructor and override those two hooks; the WebClient helpers only print to the console.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

public class HttpData {
    public string Description;
    public int result;
}

public abstract class BaseHttp {
    /// <summary>
    /// Key that HttpMgr uses to find this instance when a reply arrives; each subclass must
    /// overwrite it with a value unique among the registered handlers.
    /// </summary>
    public string _type = "BaseHttp";
    // A refused request is asked again at most MaxRetries times in a row; a reply that is done resets the count.
    protected const int MaxRetries = 3;
    protected int retryCount;

    /// <summary>
    /// Runs as the BeginGetResponse callback on a thread-pool thread, not Unity's main thread, so
    /// it only queues results and leaves the handling to HttpMgr.
    /// </summary>
    private void ReadCallback(IAsyncResult asynchronousResult) {
        HttpWebRequest webRequest = (HttpWebRequest) asynchronousResult.AsyncState;

        HttpWebResponse response = null;

        try {
            response = (HttpWebResponse) webRequest.EndGetResponse(asynchronousResult);
        } catch (Exception e) {
            UnityEngine.Debug.Log(e);
            // Any failure to get a response, including an HTTP error status raised by
            // EndGetResponse, reaches the handler as the text "error" with isok false.
            Singleton<HttpMgr>.getMe().httpMsgHandle(_type, "error", false);
            return;
        }

        using (StreamReader httpWebStreamReader = new StreamReader(response.GetResponseStream(),
                   Encoding.GetEncoding("GB2312"))) {
            // Characters before the first '{' are dropped, so "xx{"a":1}" is delivered as
            // "{"a":1}". If no '{' appears, the handler still gets an empty string with isok true.
            bool sckipKg = false;
            int charCode = httpWebStreamReader.Read();
            char chs;
            StringBuilder sb = new StringBuilder();
            while (charCode != -1) {
                if (!sckipKg) {
                    if (charCode == '{') {
                        sckipKg = true;
                    }
                    else {
                        charCode = httpWebStreamReader.Read();
                        continue;
                    }
                }

                chs = Convert.ToChar(charCode);
                sb.Append(chs);

                charCode = httpWebStreamReader.Read();
            }

            httpWebStreamReader.Close();
            Singleton<HttpMgr>.getMe().httpMsgHandle(_type, sb.ToString(), true);
        }

        response.Close();
    }


    public static void AsyncGetWithWebRequest(string url, BaseHttp http) {
        // Process-wide setting that raises the concurrent connections allowed per host; it is
        // reapplied on every call.
        ServicePointManager.DefaultConnectionLimit = 200;
        var webRequest = (HttpWebRequest) WebRequest.Create(new Uri(url));

        webRequest.BeginGetResponse(new AsyncCallback(http.ReadCallback),
            webRequest);
    }

    public static void AsyncGetWithWebClient(string url) {
        WebClient client = new WebClient();
        client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(client_DownloadStringCompleted);
        client.DownloadStringAsync(new Uri(url));
    }

    static void client_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e) {
        if (e.Error != null) {
            Console.WriteLine("WebClient异步GET发生错误！");
        }
        else {
            Console.WriteLine(e.Result);
        }
    }

    public static void TestGetWebResponseAsync(string url) {
        WebClient webClient = new WebClient();
        webClient.OpenReadCompleted += new OpenReadCompletedEventHandler(webClient_OpenReadCompleted);
        webClient.OpenReadAsync(new Uri(url));
    }

    static void webClient_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e) {
        if (e.Error == null) {
            using (StreamReader sr = new StreamReader(e.Result)) {
                Console.WriteLine(sr.ReadToEnd());
            }
        }
        else {
            Console.WriteLine("执行WebClient的OpenReadAsync出错：" + e.Error);
        }
    }

    public virtual void ExecuteJosnError(string jsonText) {
    }

    public virtual void ExecuteJosnOk(string jsonText) {
    }

    public virtual void SendGet(string url) {
        AsyncGetWithWebRequest(url, this);
    }
}
