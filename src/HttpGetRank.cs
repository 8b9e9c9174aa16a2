/*
 * Asks GetRank.ashx for the player's rank of type Count and logs the returned Description.
 */
using System.Text;
using LitJson;

public class HttpGetRank : BaseHttp {
    private static HttpGetRank g_me;

    /// <summary>
    /// Single shared instance, the same one HttpMgr maps under "HttpGetRank".
    /// </summary>
    public static HttpGetRank getMe() {
        if (g_me == null) {
            g_me = new HttpGetRank();
        }

        return g_me;
    }

    /// <summary>
    /// 构造
    /// </summary>
    public HttpGetRank() {
        _type = "HttpGetRank";
    }

    public override void ExecuteJosnError(string error) {
    }

    public override void ExecuteJosnOk(string returnStr) {
        HttpData hd = JsonMapper.ToObject<HttpData>(returnStr);
        logMgr.log(hd.Description);
    }


    public void GetRank() {
        string dataurl = Singleton<IapMgr>.getMe().syralin_url + "CommonService/GetRank.ashx";
        dataurl = HttpMgr.AddWord(dataurl, "Account", Singleton<IapMgr>.getMe().userId, true);
        dataurl = HttpMgr.AddWord(dataurl, "BossID", Singleton<IapMgr>.getMe().bossId);
        dataurl = HttpMgr.AddWord(dataurl, "GameID", Singleton<IapMgr>.getMe().gameId);
        // The literal "Count" is also part of the signed string, so changing the type here means
        // changing it in the signature as well.
        dataurl = HttpMgr.AddWord(dataurl, "Type", "Count");


        // The signed fields follow the query order: userId, bossId, gameId, type, with privateKey
        // appended last and never sent.
        StringBuilder sw = new StringBuilder();
        sw.Append(Singleton<IapMgr>.getMe().userId);
        sw.Append(Singleton<IapMgr>.getMe().bossId);
        sw.Append(Singleton<IapMgr>.getMe().gameId);
        sw.Append("Count");
        sw.Append(Singleton<IapMgr>.getMe().privateKey);
        dataurl = HttpMgr.AddWord(dataurl, "sign", HttpMgr.EncryptWithMD5(sw.ToString()));
        SendGet(dataurl);
    }
}
