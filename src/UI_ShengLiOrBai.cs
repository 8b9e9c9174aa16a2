/*
 * Shows the end-of-level result panel and handles its buttons and a reward ad. ShowOrHide opens
 * the panel and stores win or loss, target silver, current silver and star count on it; Start then
 * builds the view from those values, wires the buttons and subscribes to the ad-close event, which
 * OnDestroy removes again. Restart and quit both load the main menu and, if no ad was played,
 * report that to the ad manager; a rewarded ad grants coins once per panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ty;
using DG.Tweening;


public class UI_ShengLiOrBai : PhoneBaseUI
{
    static string ui_name = "UI_ShengLiOrBai";


    private Text Target;
    private Text Current;
    private Text xianshi;
    private Button ReStart;
    private Button Quit;
    private Button Ads;
    private GameObject victionary;
    private GameObject fail;
    private Image[] starImg;
    public Sprite star1;


    private bool shengorbai;
    private int targetSilver;
    private int curSilver;
    public static bool kaishi = false;
    GameObject go;
    private Text xianshi1;

    private int star;


    public bool playAds = false;
    public bool hasGetAward = false;

    public static void ShowOrHide(bool flag, bool shengorbai1, int mubiao, int dangqian, int star)
    {
        // The result values are written onto the returned instance here and read by FindUI from
        // Start, so they must be set before Start runs.
        UI_ShengLiOrBai tmp = BaseUI.ShowOrHide(ui_name, flag, null, true) as UI_ShengLiOrBai;
        tmp.shengorbai = shengorbai1;
        tmp.targetSilver = mubiao;
        tmp.curSilver = dangqian;
        tmp.star = star;
    }

    public static UI_ShengLiOrBai GetMe()
    {
        return BaseUI.getMe(ui_name) as UI_ShengLiOrBai;
    }


    /// <summary>
    /// Turns on exactly one of the win and lose backgrounds; on a win the reward label shows the
    /// level's award for 1 to 3 stars and the first star images take star1, so a star of 2 shows
    /// award2 and lights two images.
    /// </summary>
    void FindUI()
    {
        Singleton<AudioManager>.Instance.Play("Prefabs/Audio/SettlmentBGAudio", true, "bg");
        victionary = transform.Find("ShengLiBG").gameObject;
        fail = transform.Find("BaiBG").gameObject;
        starImg=new Image[3];
   
        starImg[0]= transform.Find("ShengLiBG/Image1").GetComponent<Image>();
        starImg[1]= transform.Find("ShengLiBG/Image2").GetComponent<Image>();
        starImg[2] = transform.Find("ShengLiBG/Image3").GetComponent<Image>();

        xianshi = transform.Find("YinBi/Dacheng").GetComponent<Text>();
        Target = transform.Find("YinBi/MuBiao").GetComponent<Text>();
        Current = transform.Find("YinBi/DangQian").GetComponent<Text>();
        
        ReStart = transform.Find("ok_btn").GetComponent<Button>();

        Quit = transform.Find("cancel_btn").GetComponent<Button>();

        Ads = transform.Find("Ads").GetComponent<Button>();

        go = transform.Find("YinBi/Image").gameObject;
        xianshi1 = go.transform.Find("Text").GetComponent<Text>();

        victionary.gameObject.SetActive(false);
        fail.gameObject.SetActive(false);
        if(shengorbai )
        {
                    Singleton<AudioManager>.Instance.Play("Prefabs/Audio/SettlmentSucessAudio", false, "effect");
            go.SetActive(true);
            // A star outside 1 to 3 leaves the reward label's text as it was.
            if(star==1)
            {
                xianshi1.text = "+" + GlobalData.Instance.CurLevelConfig.award1 + "!";
            }
            if(star==2)
            {
                xianshi1.text = "+" + GlobalData.Instance.CurLevelConfig.award2 + "!";
            }
            if(star==3)
            {
                xianshi1.text = "+" + GlobalData.Instance.CurLevelConfig.award3 + "!";
            }
            victionary.SetActive(true);
            xianshi.text = "目标达成!";
            for (int i=0;i<star;i++)
            {
                starImg[i].sprite = star1;
            }
        }
        else
        {
                    Singleton<AudioManager>.Instance.Play("Prefabs/Audio/SettlmentFailedAudio", false, "effect");
            go.SetActive(false);
            fail.SetActive(true);
            xianshi.text = "未完成目标!";
        }
        Target.text = "目标银币：" + targetSilver.ToString();
        Current.text = "当前银币：" + curSilver.ToString();
    }
    /// <summary>
    /// Stops the background track that FindUI starts.
    /// </summary>
    public override bool onExit()
    {
        Singleton<AudioManager>.Instance.Stop("Prefabs/Audio/SettlmentBGAudio");
        return true;
    }
    /// <summary>
    /// Replaces only the current-silver line, which FindUI first fills from curSilver.
    /// </summary>
    public void ShuangRen(int money)
    {
        Current.text = "当前银币：" + money.ToString();
    }
    public override void Start()
    {

        base.Start();
        SoundManager.stopAll();
        FindUI();
        ReStart.onClick.AddListener(ReStart1);
        Quit.onClick.AddListener(Quit1);
        Ads.onClick.AddListener(PlayAds);
        RegisterAdsEvent();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        UnregisterAdsEvent();
    }

    private void ReStart1()
    {
        SoundManager.stopAll();
        // kaishi is set on restart only; Quit1 leaves it as it is.
        kaishi=true;
         Singleton<ProSceneManager>.Instance.Load("MainMenu");

        if (!playAds)
        {
            YomobADManager.Instance.ReportPlayBehavior<YomobAd_GODAward>(false);
        }
    }

    private void Quit1()
    {
        // Levels 2001 and 2002 leave the ty room before returning to the main menu.
        if (GlobalData.Instance.CurLevelID == 2001 || GlobalData.Instance.CurLevelID == 2002)
        {
            tyInterface.getMe().outRoom();
        }
        SoundManager.stopAll();
        Singleton<ProSceneManager>.Instance.Load("MainMenu");
        
        if (!playAds)
        {
            YomobADManager.Instance.ReportPlayBehavior<YomobAd_GODAward>(false);
        }
    }

    /// <summary>
    /// Every click starts the ad, but the played report is sent only on the first, and that flag
    /// also stops the two exit buttons from reporting a skip.
    /// </summary>
    private void PlayAds()
    {
        YomobADManager.Instance.Play<YomobAd_GODAward>();
        if (!playAds)
        {
            playAds = true;
            YomobADManager.Instance.ReportPlayBehavior<YomobAd_GODAward>(true);
        }
    }

    /// <summary>
    /// hasGetAward limits the reward to one payout per panel however many ads close with award set;
    /// a win pays the level's award for the star count, a loss pays an amount equal to curSilver.
    /// </summary>
    private void OnAdsCloseed(string scene, string name, bool award)
    {
        if (award && !hasGetAward)
        {
            hasGetAward = true;
            Singleton<AudioManager>.Instance.Play("Prefabs/Audio/OperationSucessAudio", false, "effect");
            int giveCoin = 0;
            if (shengorbai)
            {
                giveCoin = GetAward(star);
            }
            else
            {
                giveCoin = curSilver;
            }
            GlobalData.Instance.AddOrSetGoldCoin(giveCoin, true);
            Singleton<TipUIManager>.Instance.Open<DoubleAwardTips>().SetTipsText(giveCoin);
        }
    }

    private void RegisterAdsEvent()
    {
        YomobADManager.Instance.GetAdType<YomobAd_GODAward>().OnAdClose += OnAdsCloseed;
    }

    private void UnregisterAdsEvent()
    {
        YomobADManager.Instance.GetAdType<YomobAd_GODAward>().OnAdClose -= OnAdsCloseed;
    }

    /// <summary>
    /// Stars outside 1 to 3 match no case and give 0 coins.
    /// </summary>
    private int GetAward(int star)
    {
        int coin = 0;
        switch (star)
        {
            case 1:
                coin = GlobalData.Instance.CurLevelConfig.award1;
                break;
            case 2:
                coin = GlobalData.Instance.CurLevelConfig.award2;
                break;
            case 3:
                coin = GlobalData.Instance.CurLevelConfig.award3;
                break;
        }

        return coin;
    }
}
