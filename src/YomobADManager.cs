/*
 * Wraps the Together.TGSDK ad SDK in a single persistent component and routes its events to
 * registered ad descriptors. Add<T> registers a BaseYomobAd subclass under its full type name and
 * indexes it by scene id. Init wires the SDK callbacks, initializes the SDK with appid and starts
 * a preload. Play<T> shows a loading screen and tries to show the ad, and Update keeps retrying
 * while it loads until a timeout. Show, fail, close and click events are mapped from scene id back
 * to the registered descriptor, whose delegates run if set.
 */
using System.Collections.Generic;
using UnityEngine;

public class YomobADManager : MonoBehaviour
{
    private static YomobADManager instance;
    public static YomobADManager Instance
    {
        get
        {
            if (instance == null)
            {
                lock (m_lock)
                {
                    // AddComponent runs Awake before instance is assigned, so the new object sees
                    // instance as null there and is kept across scene loads.
                    instance = new GameObject("YomobADManager").AddComponent<YomobADManager>();
                }
            }
            return instance;
        }
    }

    private void Awake()
    {
        // Awake never sets instance, so only the object created by Instance becomes the singleton.
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }

    private void Update()
    {
        // Active only between Play<T> setting startload and a show event, failure or timeout
        // calling ResetPlay.
        if (startload && !startshow)
        {
            loadtime += Time.deltaTime;
            totalloadtime += Time.deltaTime;
            // loadtime restarts after each retry, so Play runs again roughly every 2.5 s;
            // totalloadtime keeps counting until 15 s, and then the attempt is abandoned with a
            // tip.
            if (loadtime > 2.5f)
            {
                loadtime = 0;
                this.Play(cur);
            }
            if (totalloadtime > 15)
            {
                totalloadtime = 0;
                UI_Loading.ShowOrHide(false, null);
                Singleton<TipUIManager>.Instance.Open<OperationTips>().SetTipsText("广告加载失败!");
                ResetPlay();
            }
        }
    }

    public string appid = "YOUR_YOMOB_APP_ID";
    /// <summary>
    /// Registered ads keyed by type full name, plus the reverse map from scene id to that name;
    /// both are filled only by Add&lt;T&gt;.
    /// </summary>
    private Dictionary<string, BaseYomobAd> adDics = new Dictionary<string, BaseYomobAd>();
    private Dictionary<string, string> adSceneidTypeDic = new Dictionary<string, string>();
    private BaseYomobAd cur;

    #region 初始化，预加载，播放，获取，自定义打点
    public void Init()
    {
        // Subscribed with +=, so each Init call adds another handler, while the callbacks set in
        // PreloadEvent and PlayEvent are replaced on each call.
        Together.TGSDK.SDKInitFinishedCallback += (string str) =>
        {
            Log.LogMsg("sdk初始化完成:" + str, LogLevel.Release, LogColor.Gray);
        };
        PreloadEvent();
        PlayEvent();
        Together.TGSDK.Initialize(appid);
        this.PreloadAd();
    }
    public void PreloadAd()
    {
        Together.TGSDK.PreloadAd();
    }
    bool startload = false;
    bool startshow = false;
    float loadtime = 0f;
    float totalloadtime = 0f;
    public void Play<T>() where T : BaseYomobAd
    {
        // The loading screen is only opened when none exists; the callback passed with it resets
        // the play state.
        if (UI_Loading.getMe() == null)
        {
            UI_Loading.ShowOrHide(true, () =>
            {
                ResetPlay();
            }).SetText("广告加载中");
        }
        BaseYomobAd t;
        // Ads are looked up by the type's full name, so T must have been registered with Add
        // first; an unknown one closes the loading UI again.
        if (adDics.TryGetValue(typeof(T).FullName, out t))
        {
            startload = true;
            cur = t;
            Play(t);
        }
        else
        {
            Log.LogError("没有找到该类:" + typeof(T).FullName);
            UI_Loading.ShowOrHide(false, null);
        }
    }
    private void Play(BaseYomobAd yomobAd)
    {
        if (Together.TGSDK.CouldShowAd(yomobAd.sceneid))
        {
            Together.TGSDK.ShowAd(yomobAd.sceneid);
        }
        else
        {
            // When the SDK is not ready for this scene, another preload is requested and Update's
            // timer calls this again.
            PreloadAd();
        }
    }
    public void SetBannerConfig(string scene, string type, float x, float y, float width, float height, int interval)
    {
        Together.TGSDK.SetBannerConfig(scene, type, x, y, width, height, interval);
    }
    public void CloseBanner(string sceneid)
    {
        Together.TGSDK.CloseBanner(sceneid);
    }
    public void SetDebugModel(bool flag)
    {
        Together.TGSDK.SetDebugModel(flag);
    }
    #endregion

    #region 广告事件 广告预加载，播放
    private void PreloadEvent()
    {
        Together.TGSDK.PreloadAdSuccessCallback = OnPreloadAdSuccess;
        Together.TGSDK.PreloadAdFailedCallback = OnPreloadAdFailed;
        Together.TGSDK.AwardVideoLoadedCallback = OnAwardVideoLoadedCallback;
        Together.TGSDK.InterstitialVideoLoadedCallback = OnInterstitialVideoLoadedCallback;
        Together.TGSDK.InterstitialLoadedCallback = OnInterstitialLoadedCallback;
    }
    public void OnPreloadAdSuccess(string ret)
    {
        Log.LogMsg("广告配置数据获取成功：" + ret, LogLevel.Release, LogColor.Gray);
    }
    public void OnPreloadAdFailed(string error)
    {
        Log.LogMsg("广告配置数据获取失败：" + error, LogLevel.Release, LogColor.Gray);
    }
    public void OnAwardVideoLoadedCallback(string ret)
    {
        Log.LogMsg("奖励视频广告已经准备好：" + ret, LogLevel.Release, LogColor.Gray);
    }
    public void OnInterstitialVideoLoadedCallback(string ret)
    {
        Log.LogMsg("插屏视频广告已经准备好：" + ret, LogLevel.Release, LogColor.Gray);
    }
    public void OnInterstitialLoadedCallback(string ret)
    {
        Log.LogMsg("静态插屏广告已经准备好：" + ret, LogLevel.Release, LogColor.Gray);
    }

    private void PlayEvent()
    {
        Together.TGSDK.AdShowSuccessCallback = OnAdShowSuccess;
        Together.TGSDK.AdShowFailedCallback = OnAdShowFailed;
        Together.TGSDK.AdCloseCallback = OnAdClose;
        Together.TGSDK.AdClickCallback = OnAdClick;
    }
    public void OnAdShowSuccess(string scene, string name)
    {
        Log.LogMsg("广告成功开始播放：" + scene + " " + name, LogLevel.Release, LogColor.Gray);
        startshow = true;
        // ResetPlay clears startload, which stops Update's retry loop once the ad has started.
        ResetPlay();
        UI_Loading.ShowOrHide(false, null);
        string typename = GetAdTypeName(scene);
        BaseYomobAd baseYomobAd;
        if (!string.IsNullOrEmpty(typename) && adDics.TryGetValue(typename, out baseYomobAd))
        {
            if (baseYomobAd.OnAdShowSuccess != null)
            {
                baseYomobAd.OnAdShowSuccess(scene, name);
            }
        }
    }
    public void OnAdShowFailed(string scene, string name, string error)
    {
        Log.LogMsg("广告播放失败：" + scene + " " + name + " " + error, LogLevel.Release, LogColor.Gray);
        // A failed show ends the attempt the same way a success does, adding a failure tip before
        // the ad's own delegate runs.
        ResetPlay();
        UI_Loading.ShowOrHide(false, null);
        Singleton<TipUIManager>.Instance.Open<OperationTips>().SetTipsText("播放失败！");
        string typename = GetAdTypeName(scene);
        BaseYomobAd baseYomobAd;
        if (!string.IsNullOrEmpty(typename) && adDics.TryGetValue(typename, out baseYomobAd))
        {
            if (baseYomobAd.OnAdShowFailed != null)
            {
                baseYomobAd.OnAdShowFailed(scene, name, error);
            }
        }
    }
    public void OnAdClose(string scene, string name, bool award)
    {
        Log.LogMsg("广告关闭，是否奖励则在第三个参数award中：" + scene + " " + name + " " + award.ToString(), LogLevel.Release, LogColor.Gray);
        // Close and click only forward to the ad's delegates; they leave the load state and the
        // loading UI as they are.
        string typename = GetAdTypeName(scene);
        BaseYomobAd baseYomobAd;
        if (!string.IsNullOrEmpty(typename) && adDics.TryGetValue(typename, out baseYomobAd))
        {
            if (baseYomobAd.OnAdClose != null)
            {
                baseYomobAd.OnAdClose(scene, name, award);
            }
        }
    }
    public void OnAdClick(string scene, string name)
    {
        Log.LogMsg("广告被用户点击：" + scene + " " + name, LogLevel.Release, LogColor.Gray);
        string typename = GetAdTypeName(scene);
        BaseYomobAd baseYomobAd;
        if (!string.IsNullOrEmpty(typename) && adDics.TryGetValue(typename, out baseYomobAd))
        {
            if (baseYomobAd.OnAdClick != null)
            {
                baseYomobAd.OnAdClick(scene, name);
            }
        }
    }
    /// <summary>
    /// Calls the SDK's ShowAdScene for true and ReportAdRejected for false with T's scene id; an
    /// unregistered T does nothing.
    /// </summary>
    public void ReportPlayBehavior<T>(bool flag) where T : BaseYomobAd
    {
        BaseYomobAd app;
        if (adDics.TryGetValue(typeof(T).FullName, out app))
        {
            string sceneid = app.sceneid;
            if (flag)
            {
                ShowAdScene(sceneid);
            }
            else
            {
                ReportAdRejected(sceneid);
            }
        }
    }

    private void ShowAdScene(string sceneid)
    {
        Together.TGSDK.ShowAdScene(sceneid);
    }
    private void ReportAdRejected(string sceneid)
    {
        Together.TGSDK.ReportAdRejected(sceneid);
    }
    #endregion

    /// <summary>
    /// Adding the same type twice is ignored, but if two types share a scene id, the second Add
    /// throws ArgumentException from the reverse map.
    /// </summary>
    public void Add<T>() where T : BaseYomobAd, new()
    {
        if (!adDics.ContainsKey(typeof(T).FullName))
        {
            var app = new T();
            adDics.Add(typeof(T).FullName, app);
            adSceneidTypeDic.Add(app.sceneid, typeof(T).FullName);
        }
    }
    private string GetAdTypeName(string sceneid)
    {
        string typename = "";
        // When the scene id is unknown, TryGetValue sets typename to null, overriding the empty
        // initial value; callers check with IsNullOrEmpty.
        adSceneidTypeDic.TryGetValue(sceneid, out typename);
        return typename;
    }
    public BaseYomobAd GetAdType<T>()
    {
        BaseYomobAd o;
        adDics.TryGetValue(typeof(T).FullName, out o);
        return o;
    }
    /// <summary>
    /// Called on success, failure, timeout and from the loading screen's callback, so each of these
    /// exits leaves Update idle.
    /// </summary>
    private void ResetPlay()
    {
        startload = false;
        startshow = false;
        loadtime = 0f;
        totalloadtime = 0f;
        cur = null;
    }

    /// <summary>
    /// Taken only around creating the component in Instance.
    /// </summary>
    private static readonly object m_lock = new object();
}
