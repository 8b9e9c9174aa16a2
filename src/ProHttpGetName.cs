/*
 * Two lazily created singletons fetch a nickname from the remote service and then register it.
 * ProHttpGetName.GetName asks for five names and signs the request with an MD5 of the request
 * values plus the private key. A successful reply passes the first name to ProHttpSetName.SetName.
 * SetName signs and sends that name and, on success, stores it through
 * GlobalData.Instance.SetNickName. In either step, a reply with a nonzero result calls
 * GlobalData.Instance.GetNickName again while that instance's retryCount stays under MaxRetries.
 */
using System;
using System.Net;
using System.Text;
using LitJson;
using Object = UnityEngine.Object;

public class ProHttpGetName : BaseHttp
{
    static ProHttpGetName g_me;
    public static ProHttpGetName getMe()
    {
        if (g_me == null)
        {
            g_me = new ProHttpGetName();
        }
        return g_me;
    }
    public ProHttpGetName()
    {
        _type = "ProHttpGetName";
    }
    /// <summary>
    /// Nothing is done on this path, so it starts no retry.
    /// </summary>
    public override void ExecuteJosnError(string error)
    {
    }

    /// <summary>
    /// A result of 0 means success: Description then holds a JSON array of names, only the first of
    /// which is used, and the retry count is reset.
    /// </summary>
    public override void ExecuteJosnOk(string returnStr)
    {
        var data = JsonMapper.ToObject<HttpData>(returnStr);
        if (data.result == 0)
        {
            var arrayStr = JsonMapper.ToObject<string[]>(data.Description);
            retryCount = 0;
            Log.LogMsg("获取名字成功：" + data.Description);
            ProHttpSetName.getMe().SetName(arrayStr[0]);
        }
        else
        {
            Log.LogError("获取名字错误：" + returnStr);
            //获取不成功，重新获取
            if (retryCount++ < MaxRetries)
            {
                Log.LogMsg("重新获取名字");
                GlobalData.Instance.GetNickName();
            }
        }
    }

    //总共能获取几个名字。这个自己可以控制，一次不要太多
    public void GetName()
    {
        Int32 length = 5;
        string shenjian_url = IapMgr.getMe().shenjian_url;
        string URL = shenjian_url + "CommonService/GetUserNickNames.ashx";
        URL = HttpMgr.AddWord(URL, "BossID", IapMgr.getMe().bossId, true);
        URL = HttpMgr.AddWord(URL, "Count", length.ToString(), false);
        URL = HttpMgr.AddWord(URL, "GameID", IapMgr.getMe().gameId, false);
        // The signature is the MD5 of bossId, count, gameId and privateKey concatenated in this
        // order; changing the order changes the hash.
        StringBuilder buff = new StringBuilder();
        buff.Append(IapMgr.getMe().bossId);
        buff.Append(length);
        buff.Append(IapMgr.getMe().gameId);
        buff.Append(IapMgr.getMe().privateKey);
        URL = HttpMgr.AddWord(URL, "sign", HttpMgr.EncryptWithMD5(buff.ToString()), false);
        this.SendGet(URL);
    }
}

public class ProHttpSetName : BaseHttp
{
    static ProHttpSetName g_me;
    public static ProHttpSetName getMe()
    {
        if (g_me == null)
        {
            g_me = new ProHttpSetName();
        }
        return g_me;
    }
    public ProHttpSetName()
    {
        _type = "ProHttpSetName";
    }

    /// <summary>
    /// Holds the name last sent, which the success handler then stores.
    /// </summary>
    public string nickname;

    public override void ExecuteJosnError(string error)
    {

    }

    public override void ExecuteJosnOk(string returnStr)
    {
        var data = JsonMapper.ToObject<HttpData>(returnStr);
        if (data.result == 0)
        {
            retryCount = 0;
            Log.LogMsg("设置名字成功:" + this.nickname);
            GlobalData.Instance.SetNickName(this.nickname);
        }
        else
        {
            Log.LogError("设置名字出错：" + returnStr);

            // A rejected name starts a fresh fetch, which sends a new SetName.
            if (retryCount++ < MaxRetries)
            {
                GlobalData.Instance.GetNickName();
            }
        }
    }

    public void SetName(string name)
    {
        this.nickname = name;
        //设置名字
        string shenjian_url = IapMgr.getMe().shenjian_url;
        string URL = shenjian_url + "CommonService/SetUserNickName.ashx";
        // Signed over userId, bossId, gameId, the raw name and privateKey; the name is hashed
        // before it is URL-encoded below.
        StringBuilder buff = new StringBuilder();
        buff.Append(IapMgr.getMe().userId);
        buff.Append(IapMgr.getMe().bossId);
        buff.Append(IapMgr.getMe().gameId);
        buff.Append(name);
        buff.Append(IapMgr.getMe().privateKey);

        name = WebUtility.UrlEncode(name);
        URL = HttpMgr.AddWord(URL, "BossID", IapMgr.getMe().bossId, true);
        URL = HttpMgr.AddWord(URL, "Account", IapMgr.getMe().userId, false);
        URL = HttpMgr.AddWord(URL, "GameID", IapMgr.getMe().gameId, false);
        URL = HttpMgr.AddWord(URL, "NickName", name, false);
        URL = HttpMgr.AddWord(URL, "sign", HttpMgr.EncryptWithMD5(buff.ToString()), false);
        this.SendGet(URL);
    }
}
