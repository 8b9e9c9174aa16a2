/*
 * Routes HTTP replies from worker threads to the main thread and holds helpers for building signed
 * query URLs and converting text encodings. BaseHttp callbacks call httpMsgHandle, which queues a
 * baseThreadData under a lock. Update then dequeues one entry per call and dispatches it to the
 * BaseHttp singleton registered under its type key. The map is filled once in the constructor, so
 * every request class must be listed in init for its replies to be handled.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// One queued reply: the handler key, the body text and whether the request succeeded.
/// </summary>
public class baseThreadData {
    public string m_type;
    public string str;
    public bool isok;
}

public class HttpMgr : Singleton<HttpMgr> {
    /// <summary>
    /// 线程队列
    /// </summary>
    public Queue<baseThreadData> m_threadqueue = new Queue<baseThreadData>();


    private Dictionary<string, BaseHttp> _BaseHttpMap = new Dictionary<string, BaseHttp>();

    public HttpMgr() {
        init();
    }

    private void Start() {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Dictionary.Add throws on a repeated key, so each registered _type must be unique.
    /// </summary>
    void init() {
        _BaseHttpMap.Add(HttpGetName.getMe()._type, HttpGetName.getMe());
        _BaseHttpMap.Add(HttpGetScoreList.getMe()._type, HttpGetScoreList.getMe());
        _BaseHttpMap.Add(HttpGetGameData.getMe()._type, HttpGetGameData.getMe());
        _BaseHttpMap.Add(HttpGetRank.getMe()._type, HttpGetRank.getMe());
        _BaseHttpMap.Add(HttpSetName.getMe()._type, HttpSetName.getMe());
        _BaseHttpMap.Add(HttpSetGameData.getMe()._type, HttpSetGameData.getMe());
        _BaseHttpMap.Add(HttpSetScore.getMe()._type, HttpSetScore.getMe());
        _BaseHttpMap.Add(HttpSetScores.getMe()._type, HttpSetScores.getMe());
        _BaseHttpMap.Add(ProHttpGetName.getMe()._type, ProHttpGetName.getMe());
        _BaseHttpMap.Add(ProHttpSetName.getMe()._type, ProHttpSetName.getMe());
    }

    /// <summary>
    /// Called from BaseHttp's response callback on a worker thread; the lock serializes it with the
    /// dequeue in loophttpMsg.
    /// </summary>
    public void httpMsgHandle(string _type, string data, bool isok) {
        baseThreadData td = new baseThreadData();
        td.m_type = _type;
        td.str = data;
        td.isok = isok;
        lock (m_threadqueue) {
            m_threadqueue.Enqueue(td);
        }
    }

    void loophttpMsg() {
        // Only one reply is handled per call, so a burst of replies drains one per frame. The
        // handler runs while the lock is held, so enqueuing threads wait for it. A reply whose
        // type has no registered handler is dropped.
        if (m_threadqueue.Count > 0) {
            lock (m_threadqueue) {
                baseThreadData msgData = m_threadqueue.Dequeue();
                BaseHttp baseHttp;
                _BaseHttpMap.TryGetValue(msgData.m_type, out baseHttp);
                if (baseHttp != null) {
                    if (msgData.isok) {
                        baseHttp.ExecuteJosnOk(msgData.str);
                    }
                    else {
                        baseHttp.ExecuteJosnError(msgData.str);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Appends key=val without any encoding, using '?' for the first parameter when isOne is true
    /// and '&amp;' otherwise. For example, AddWord("x.ashx","BossID","7",true) gives
    /// "x.ashx?BossID=7". Callers URL-encode values themselves where needed.
    /// </summary>
    public static string AddWord(string url, string key, string val, bool isOne = false) {
        string kk;
        if (isOne) kk = "?" + key + "=" + val;
        else kk = "&" + key + "=" + val;
        url += kk;
        return url;
    }

    /// <summary>
    /// 編碼
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string StringToUnicode(string s) {
        char[] charbuffers = s.ToCharArray();
        byte[] buffer;
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < charbuffers.Length; i++) {
            buffer = System.Text.Encoding.Unicode.GetBytes(charbuffers[i].ToString());
            sb.Append(string.Format("\\u{0:X2}{1:X2}", buffer[1], buffer[0]));
        }

        return sb.ToString();
    }
    //解码
    public static string UnicodeToString(string srcText) {
        string dst = "";
        string src = srcText;
        int len = srcText.Length / 6;
        for (int i = 0; i <= len - 1; i++) {
            string str = "";
            str = src.Substring(0, 6).Substring(2);
            src = src.Substring(6);
            byte[] bytes = new byte[2];
            bytes[1] = byte.Parse(int.Parse(str.Substring(0, 2), System.Globalization.NumberStyles.HexNumber).ToString());
            bytes[0] = byte.Parse(int.Parse(str.Substring(2, 2), System.Globalization.NumberStyles.HexNumber).ToString());
            dst += System.Text.Encoding.Unicode.GetString(bytes);
        }

        return dst;
    }

    /// <summary>
    /// 将UTF8字符转换为GBK字符。
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string UTF2GBK(string str) {
        Encoding utf8 = Encoding.GetEncoding("UTF-8");
        Encoding gb2312 = Encoding.GetEncoding("GB2312");
        // Encodes with GB2312, converts the bytes to UTF-8 and decodes them as UTF-8, so the
        // returned string equals the input for text that GB2312 can represent.
        byte[] buff1 = gb2312.GetBytes(str);
        buff1 = Encoding.Convert(gb2312, utf8, buff1);
        return utf8.GetString(buff1);
    }


    /// <summary>
    /// GBK编码转换成UTF-8
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static string GBK2UTF(string text) {
        // Mirror of UTF2GBK: UTF-8 bytes are converted to GB2312 and decoded back, which returns
        // the same text for characters GB2312 can represent.
        byte[] bytes = Encoding.GetEncoding("UTF-8").GetBytes(text);
        bytes = Encoding.Convert(Encoding.GetEncoding("UTF-8"), Encoding.GetEncoding("GB2312"), bytes);
        return Encoding.GetEncoding("GB2312").GetString(bytes);
    }

    public string getUrl(string ashx_name, string nickname, int Count, string extend, string GameData, int Num,
        string type, string Scores, string score) {
        string dataurl = Singleton<IapMgr>.getMe().syralin_url + ashx_name;
        dataurl = AddWord(dataurl, "Account", Singleton<IapMgr>.getMe().userId, true);
        dataurl = AddWord(dataurl, "BossID", Singleton<IapMgr>.getMe().bossId);
        dataurl = AddWord(dataurl, "GameID", Singleton<IapMgr>.getMe().gameId);

        // Count and Num are added only when positive, and extend only when non-null. The signature
        // always covers userId, bossId, gameId, the literal "Count" and privateKey, whichever
        // parameters were added.
        if (Count > 0) {
            dataurl = AddWord(dataurl, "Count", Count.ToString());
        }

        if (Num > 0) {
            dataurl = AddWord(dataurl, "Num", Num.ToString());
        }

        if (extend != null) {
            dataurl = AddWord(dataurl, "extend", extend);
        }

        StringBuilder sw = new StringBuilder();
        sw.Append(Singleton<IapMgr>.getMe().userId);
        sw.Append(Singleton<IapMgr>.getMe().bossId);
        sw.Append(Singleton<IapMgr>.getMe().gameId);
        sw.Append("Count");
        sw.Append(Singleton<IapMgr>.getMe().privateKey);
        dataurl = AddWord(dataurl, "sign", EncryptWithMD5(sw.ToString()));
        return dataurl;
    }

    public static string EncryptWithMD5(string source)
    {
        // Hashes the UTF-8 bytes, so non-ASCII text is signed in its UTF-8 form; the 16-byte
        // digest becomes 32 lowercase hex characters.
        byte[] sor = Encoding.UTF8.GetBytes(source);  
        MD5 md5 = MD5.Create();  
        byte[] result = md5.ComputeHash(sor);  
        StringBuilder strbul = new StringBuilder(40);  
        for (int i = 0; i < result.Length; i++)  
        {  
            //加密结果"x2"结果为32位,"x3"结果为48位,"x4"结果为64位  
            strbul.Append(result[i].ToString("x2")); //"x2"格式指定: "x"代表以小写的16进制显示字母;"2"代表, 内容超过2个字符时, 以原样显示; 小于2个字符时, 填充0并且使长度数变成2  
        }  
        return strbul.ToString(); 
    }

    void Update() {
        loophttpMsg();
    }
}
