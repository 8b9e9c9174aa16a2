/*
 * Submits a score for the Count, Winper and level types to SaveScores.ashx with a Scores array of
 * three JsonData entries, and logs the reply's Description.
 */
using System.Net;
using System.Text;
using LitJson;



public class HttpSetScores : BaseHttp {
    private static HttpSetScores g_me;

    public static HttpSetScores getMe() {
        if (g_me == null) {
            g_me = new HttpSetScores();
        }

        return g_me;
    }

    public HttpSetScores() {
        _type = "HttpSetScores";
    }

    public override void ExecuteJosnError(string error) {
    }

    public override void ExecuteJosnOk(string returnStr) {
        HttpData hd = JsonMapper.ToObject<HttpData>(returnStr);
        string description = hd.Description;
        // This parse requires Description to be a JSON array of strings.
        string[] namelist = JsonMapper.ToObject<string[]>(description);
        logMgr.log(description);
    }

    public void SetScores(string name1, int _score) {
        string dataurl = Singleton<IapMgr>.getMe().syralin_url + "CommonService/SaveScores.ashx";
        dataurl = HttpMgr.AddWord(dataurl, "Account", Singleton<IapMgr>.getMe().userId, true);
        dataurl = HttpMgr.AddWord(dataurl, "BossID", Singleton<IapMgr>.getMe().bossId);
        dataurl = HttpMgr.AddWord(dataurl, "GameID", Singleton<IapMgr>.getMe().gameId);
        dataurl = HttpMgr.AddWord(dataurl, "NickName", WebUtility.UrlEncode(name1));
        JsonData a1 = new JsonData();
        JsonData a2 = new JsonData();
        JsonData a3 = new JsonData();

        // Each Add call makes ja a JSON array and appends the entries in the order a1, a2, a3.
        JsonData ja = new JsonData();
        ja.Add(a1);
        ja.Add(a2);
        ja.Add(a3);
        // Serialized once and reused in the query and the signature, so both carry the same text;
        // it is sent without URL encoding.
        string scores = JsonMapper.ToJson(ja);
        dataurl = HttpMgr.AddWord(dataurl, "Score", _score.ToString());
        dataurl = HttpMgr.AddWord(dataurl, "Scores", scores);
        // The type list must match the literal in the signature below character for character.
        dataurl = HttpMgr.AddWord(dataurl, "Type", "Count|Winper|level");

        // Signed order: userId, bossId, gameId, the raw name1, the score, scores, the type list,
        // then privateKey; the query carries name1 URL-encoded.
        StringBuilder sw = new StringBuilder();
        sw.Append(Singleton<IapMgr>.getMe().userId);
        sw.Append(Singleton<IapMgr>.getMe().bossId);
        sw.Append(Singleton<IapMgr>.getMe().gameId);
        sw.Append(name1);
        sw.Append(_score);
        sw.Append(scores);
        sw.Append("Count|Winper|level");
        sw.Append(Singleton<IapMgr>.getMe().privateKey);
        dataurl = HttpMgr.AddWord(dataurl, "sign", HttpMgr.EncryptWithMD5(sw.ToString()));
        SendGet(dataurl);
    }
}
