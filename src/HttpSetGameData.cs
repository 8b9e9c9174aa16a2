/*
 * Uploads the player's game data as JSON, together with the nickname, to SaveGameData.ashx and
 * logs the Description of the reply.
 */
using System.Net;
using System.Text;
using LitJson;

public class HttpSetGameData : BaseHttp {
    private static HttpSetGameData g_me;

    public static HttpSetGameData getMe() {
        if (g_me == null) {
            g_me = new HttpSetGameData();
        }

        return g_me;
    }

    /// <summary>
    /// 构造
    /// </summary>
    public HttpSetGameData() {
        _type = "HttpSetGameData";
    }

    public override void ExecuteJosnError(string error) {
    }

    public override void ExecuteJosnOk(string returnStr) {
        HttpData hd = JsonMapper.ToObject<HttpData>(returnStr);
        string description = hd.Description;
        // Description must hold a JSON array of strings for this parse to succeed.
        string[] namelist = JsonMapper.ToObject<string[]>(description);
        logMgr.log(description);
    }

    public void setGameData(JsonData data, string playername) {
        // Serialized once, so the query and the signature share exactly the same JSON text.
        string gamedata = JsonMapper.ToJson(data);
        string dataurl = Singleton<IapMgr>.getMe().syralin_url + "CommonService/SaveGameData.ashx";
        dataurl = HttpMgr.AddWord(dataurl, "Account", Singleton<IapMgr>.getMe().userId, true);
        dataurl = HttpMgr.AddWord(dataurl, "BossID", Singleton<IapMgr>.getMe().bossId);
        // The query carries URL-encoded copies of gamedata and the nickname, while the signature
        // below uses the raw text, so the server has to verify against the decoded values.
        dataurl = HttpMgr.AddWord(dataurl, "GameData", WebUtility.UrlEncode(gamedata));
        dataurl = HttpMgr.AddWord(dataurl, "GameID", Singleton<IapMgr>.getMe().gameId);
        dataurl = HttpMgr.AddWord(dataurl, "NickName", WebUtility.UrlEncode(playername));

        // The signed order differs from the query order here: userId, bossId, gamedata, gameId,
        // playername, then privateKey.
        StringBuilder sw = new StringBuilder();
        sw.Append(Singleton<IapMgr>.getMe().userId);
        sw.Append(Singleton<IapMgr>.getMe().bossId);
        sw.Append(gamedata);
        sw.Append(Singleton<IapMgr>.getMe().gameId);
        sw.Append(playername);
        sw.Append(Singleton<IapMgr>.getMe().privateKey);
        dataurl = HttpMgr.AddWord(dataurl, "sign", HttpMgr.EncryptWithMD5(sw.ToString()));

        SendGet(dataurl);
    }
}
