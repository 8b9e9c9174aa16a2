// Stand-in for the account SDK's IapMgr: holds the web-service addresses and account ids, read from
// StreamingAssets/ServerSettings.json (loopback addresses of stubs/Servers); the SDK itself is not rebuilt.
using System.IO;
using System.Text.Json;
using UnityEngine;

public class IapMgr : MonoBehaviour
{
    public string syralin_url;
    public string shenjian_url;
    public string userId;
    public string bossId;
    public string gameId;
    public string privateKey;

    private static IapMgr _instance;

    /// <summary>The IapMgr in the world, made on a new object when there is none.</summary>
    public static IapMgr getMe()
    {
        if (_instance == null)
        {
            _instance = FindObjectOfType<IapMgr>();
            if (_instance == null)
                _instance = new GameObject(typeof(IapMgr).Name).AddComponent<IapMgr>();
        }
        return _instance;
    }

    private void Awake()
    {
        _instance = this;
        using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "ServerSettings.json"))))
        {
            JsonElement root = doc.RootElement;
            syralin_url = root.GetProperty("syralin_url").GetString();
            shenjian_url = root.GetProperty("shenjian_url").GetString();
            userId = root.GetProperty("userId").GetString();
            bossId = root.GetProperty("bossId").GetString();
            gameId = root.GetProperty("gameId").GetString();
            privateKey = root.GetProperty("privateKey").GetString();
        }
    }
}
