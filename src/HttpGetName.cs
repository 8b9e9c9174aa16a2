/*
 * Fetches five suggested nicknames from GetUserNickNames.ashx and, when a reply is refused, asks
 * again up to MaxRetries times.
 */
using System.Text;
using LitJson;

public class HttpGetName : BaseHttp
{
    private static HttpGetName g_me;

    public static HttpGetName getMe() {
        if (g_me == null) {
            g_me = new HttpGetName();
        }

        return g_me;
    }

    /// <summary>
    /// 构造
    /// </summary>
    public HttpGetName() {
        _type = "HttpGetName";
    }

    public override void ExecuteJosnError(string error) {
    }
    public override void ExecuteJosnOk(string returnStr) {
        HttpData hd = JsonMapper.ToObject<HttpData>(returnStr);

        if (hd.result == 0) {
            retryCount = 0;
            // Description is itself JSON text that holds the name array, so it is parsed a second
            // time.
            string[] namelist = JsonMapper.ToObject<string[]>(hd.Description);
        }
        else {
            logMgr.log("获取名字错误：" + returnStr);
            // The post-increment compares the old count: failures seen at counts 0, 1 and 2 retry,
            // and the fourth failure in a row stops. The counter then stays above the limit until
            // a success resets it.
            if (retryCount++ < MaxRetries) {
                logMgr.log("重新获取名字");
                GetName();
            }
        }
    }

    public void GetName() {
        // Count appears both in the query and in the signature, so both must use this one value.
        int nameCount = 5;
        string dataurl = Singleton<IapMgr>.getMe().syralin_url + "CommonService/GetUserNickNames.ashx";
        dataurl = HttpMgr.AddWord(dataurl, "BossID", Singleton<IapMgr>.getMe().bossId, true);
        dataurl = HttpMgr.AddWord(dataurl, "Count", nameCount + "");
        dataurl = HttpMgr.AddWord(dataurl, "GameID", Singleton<IapMgr>.getMe().gameId);

        StringBuilder sw = new StringBuilder();
        sw.Append(Singleton<IapMgr>.getMe().bossId);
        sw.Append(nameCount);
        sw.Append(Singleton<IapMgr>.getMe().gameId);
        sw.Append(Singleton<IapMgr>.getMe().privateKey);
        dataurl = HttpMgr.AddWord(dataurl, "sign", HttpMgr.EncryptWithMD5(sw.ToString()));
        SendGet(dataurl);
    }
}
