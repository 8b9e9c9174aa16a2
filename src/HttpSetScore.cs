/*
 * Submits one score with the player's nickname to SaveScore.ashx, sending it both as Score and
 * inside a one-element Scores JSON array, and logs the reply's Description.
 */
using System.Net;
using System.Text;
using LitJson;



public class HttpSetScore : BaseHttp {
    private static HttpSetScore g_me;

    public static HttpSetScore getMe() {
        if (g_me == null) {
            g_me = new HttpSetScore();
        }

        return g_me;
    }

    public HttpSetScore() {
        _type = "HttpSetScore";
    }

    public override void ExecuteJosnError(string error) {
    }

    public override void ExecuteJosnOk(string returnStr) {
        HttpData hd = JsonMapper.ToObject<HttpData>(returnStr);
        string description = hd.Description;
        // Description must be a JSON array of strings for this parse to succeed.
        string[] namelist = JsonMapper.ToObject<string[]>(description);
        logMgr.log(description);
    }

    public void SetScore(string _name, int _score) {
        string dataurl = Singleton<IapMgr>.getMe().syralin_url + "CommonService/SaveScore.ashx";
        dataurl = HttpMgr.AddWord(dataurl, "Account", Singleton<IapMgr>.getMe().userId, true);
        dataurl = HttpMgr.AddWord(dataurl, "BossID", Singleton<IapMgr>.getMe().bossId);
        dataurl = HttpMgr.AddWord(dataurl, "GameID", Singleton<IapMgr>.getMe().gameId);
        dataurl = HttpMgr.AddWord(dataurl, "NickName", WebUtility.UrlEncode(_name));
        dataurl = HttpMgr.AddWord(dataurl, "Score", _score.ToString());
        dataurl = HttpMgr.AddWord(dataurl, "Type", "score");


        // Builds the array [{"score":N}], so a score of 120 is sent as [{"score":120}].
        JsonData entry = new JsonData();
        entry["score"] = _score;
        System.Collections.ArrayList ja = new System.Collections.ArrayList();
        ja.Add(entry);
        // Scores goes into the query without URL encoding, while NickName is encoded.
        dataurl = HttpMgr.AddWord(dataurl, "Scores", JsonMapper.ToJson(ja));

        // The signature leaves out userId and covers bossId, gameId, the raw name, the score,
        // "score", the Scores JSON and privateKey. The JSON is serialized again here and must
        // match the query text.
        StringBuilder sw = new StringBuilder();
        sw.Append(Singleton<IapMgr>.getMe().bossId);
        sw.Append(Singleton<IapMgr>.getMe().gameId);
        sw.Append(_name);
        sw.Append(_score);
        sw.Append("score");
        sw.Append(JsonMapper.ToJson(ja));
        sw.Append(Singleton<IapMgr>.getMe().privateKey);
        dataurl = HttpMgr.AddWord(dataurl, "sign", HttpMgr.EncryptWithMD5(sw.ToString()));
        SendGet(dataurl);
    }
}
