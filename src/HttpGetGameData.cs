/*
 * Requests the player's saved game data from LoadGameData.ashx and parses the reply's outer
 * HttpData envelope when HttpMgr delivers it.
 */
using System.Text;
using LitJson;

public class HttpGetGameData : BaseHttp {
    private static HttpGetGameData g_me;

    /// <summary>
    /// Created on first use; HttpMgr registers this same instance, so replies come back to it.
    /// </summary>
    public static HttpGetGameData getMe() {
        if (g_me == null) {
            g_me = new HttpGetGameData();
        }

        return g_me;
    }

    /// <summary>
    /// 构造
    /// </summary>
    public HttpGetGameData() {
        _type = "HttpGetGameData";
    }

    public override void ExecuteJosnError(string error) {
    }

    public override void ExecuteJosnOk(string returnStr) {
        HttpData hd = JsonMapper.ToObject<HttpData>(returnStr);
    }


    /// <summary>
    /// The signature is the MD5 of userId, bossId and gameId concatenated with privateKey, in that
    /// order. The key itself is never sent, so the server must rebuild the same string to verify
    /// it.
    /// </summary>
    public void GetGameData() {
        string dataurl = Singleton<IapMgr>.getMe().syralin_url + "CommonService/LoadGameData.ashx";
        dataurl = HttpMgr.AddWord(dataurl, "Account", Singleton<IapMgr>.getMe().userId, true);
        dataurl = HttpMgr.AddWord(dataurl, "BossID", Singleton<IapMgr>.getMe().bossId);
        dataurl = HttpMgr.AddWord(dataurl, "GameID", Singleton<IapMgr>.getMe().gameId);

        StringBuilder sw = new StringBuilder();
        sw.Append(Singleton<IapMgr>.getMe().userId);
        sw.Append(Singleton<IapMgr>.getMe().bossId);
        sw.Append(Singleton<IapMgr>.getMe().gameId);
        sw.Append(Singleton<IapMgr>.getMe().privateKey);
        dataurl = HttpMgr.AddWord(dataurl, "sign", HttpMgr.EncryptWithMD5(sw.ToString()));


        SendGet(dataurl);
    }
}
