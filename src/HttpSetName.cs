/*
 * Sends the player's chosen nickname to SetUserNickName.ashx and logs the reply's Description.
 */
using System.Net;
using System.Text;
using LitJson;
using UnityEngine;

public class HttpSetName : BaseHttp {
    private static HttpSetName g_me;

    public static HttpSetName getMe() {
        if (g_me == null) {
            g_me = new HttpSetName();
        }

        return g_me;
    }

    public HttpSetName() {
        _type = "HttpSetName";
    }

    public override void ExecuteJosnError(string error) {
    }

    public override void ExecuteJosnOk(string returnStr) {
        HttpData hd = JsonMapper.ToObject<HttpData>(returnStr);
        logMgr.log(hd.Description);
    }

    public void SetName(string name) {
        string dataurl = Singleton<IapMgr>.getMe().syralin_url + "CommonService/SetUserNickName.ashx";
        // The signature is built before name is URL-encoded, so it covers the raw nickname. For
        // example, a name containing a space is signed with the space but sent with '+'. Moving
        // the encoding above this block would change the signed text.
        StringBuilder sw = new StringBuilder();
        sw.Append(Singleton<IapMgr>.getMe().userId);
        sw.Append(Singleton<IapMgr>.getMe().bossId);
        sw.Append(Singleton<IapMgr>.getMe().gameId);
        sw.Append(name);
        sw.Append(Singleton<IapMgr>.getMe().privateKey);
        name = WebUtility.UrlEncode(name);
        // BossID is the first query parameter here, unlike in the other requests; the query order
        // has no effect on the separately built signature.
        dataurl = HttpMgr.AddWord(dataurl, "BossID", Singleton<IapMgr>.getMe().bossId, true);
        dataurl = HttpMgr.AddWord(dataurl, "Account", Singleton<IapMgr>.getMe().userId);
        dataurl = HttpMgr.AddWord(dataurl, "GameID", Singleton<IapMgr>.getMe().gameId);
        dataurl = HttpMgr.AddWord(dataurl, "NickName", name);
        dataurl = HttpMgr.AddWord(dataurl, "sign", HttpMgr.EncryptWithMD5(sw.ToString()));

        Debug.Log("setNameurl:" + dataurl);
        SendGet(dataurl);
    }
}
