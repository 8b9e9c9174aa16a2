/*
 * Requests the top Num leaderboard entries for the Count, Winper and level types from
 * GetToplistByTypes.ashx and logs the Description.
 */
using System.Text;
using LitJson;

public class HttpGetScoreList : BaseHttp {
    private static HttpGetScoreList g_me;

    public static HttpGetScoreList getMe() {
        if (g_me == null) {
            g_me = new HttpGetScoreList();
        }

        return g_me;
    }

    public HttpGetScoreList() {
        _type = "HttpGetScoreList";
    }

    public override void ExecuteJosnError(string error) {
    }

    public override void ExecuteJosnOk(string returnStr) {
        HttpData hd = JsonMapper.ToObject<HttpData>(returnStr);
        logMgr.log(hd.Description);
    }

    /// <summary>
    /// Num is written in decimal to both the query and the signature; for Num 10, both carry "10".
    /// </summary>
    public void GetTopList(int Num) {
        string dataurl = Singleton<IapMgr>.getMe().syralin_url + "CommonService/GetToplistByTypes.ashx";
        dataurl = HttpMgr.AddWord(dataurl, "BossID", Singleton<IapMgr>.getMe().bossId, true);
        dataurl = HttpMgr.AddWord(dataurl, "GameID", Singleton<IapMgr>.getMe().gameId);
        dataurl = HttpMgr.AddWord(dataurl, "Num", Num + "");
        // The types are joined by '|' and sent as they are, without URL encoding.
        dataurl = HttpMgr.AddWord(dataurl, "Type", "Count|Winper|level");

        // Unlike the per-player requests, this signature leaves out userId: it covers bossId,
        // gameId, Num and the type list, then privateKey.
        StringBuilder sw = new StringBuilder();
        sw.Append(Singleton<IapMgr>.getMe().bossId);
        sw.Append(Singleton<IapMgr>.getMe().gameId);
        sw.Append(Num);
        sw.Append("Count|Winper|level");
        sw.Append(Singleton<IapMgr>.getMe().privateKey);
        dataurl = HttpMgr.AddWord(dataurl, "sign", HttpMgr.EncryptWithMD5(sw.ToString()));
        SendGet(dataurl);
    }
}
