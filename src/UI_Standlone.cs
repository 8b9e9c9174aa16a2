/*
 * Drives the in-fight HUD: each frame it reads silver and remaining time from OneFightManager and
 * shows silver, a minutes:seconds clock, a 180-second progress slider and the level's target. It
 * also swaps a sand-clock animation on fight-state changes and pauses the fight behind a quit
 * dialog on back.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class UI_Standlone : PhoneBaseUI
{
    public static string ui_name = "UI_Standlone";

    Text[] text;
    float timer = 180;

    string silver;

    Slider mslider;


    public Button backBtn;

    public SkeletonGraphic sandClock;
    public Button test;
    public Button test2;
    public static void ShowOrHide(bool flag)
    {
        BaseUI.ShowOrHide(ui_name, flag);
    }


    private void FindUI()
    {
        // Slot 0 is never filled; slots 1 to 4 hold silver, minutes, seconds and target.
        text = new Text[5];
        text[1] = this.transform.Find("BG/silver/Silver").GetComponent<Text>();
        text[2] = this.transform.Find("BG/time/Time").GetComponent<Text>();
        text[3] = this.transform.Find("BG/time/Time1").GetComponent<Text>();
        text[4] = this.transform.Find("BG/silver/Name (1)").GetComponent<Text>();
        mslider = this.transform.Find("BG/time/Slider").GetComponent<Slider>();
        backBtn = transform.Find("BackBtn").GetComponent<Button>();
        test.onClick.AddListener(TestAddSilver);
        test2.onClick.AddListener(TestAddSilver2);
    }

    // Use this for initialization
    public override void Start()
    {
        base.Start();
        DisableKeys = false;
        FindUI();
        backBtn.onClick.AddListener(OnBack);

        CommonFightManager.Instance.OnChangeFightState += SandClock;
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();

        silver = Singleton<OneFightManager>.Instance.GetMyPlayer().silverCoin.ToString();
        if (silver != text[1].text)
        {
            text[1].text = "当前："+ silver;
        }

        timer = Singleton<OneFightManager>.Instance.FightTime;
        // Convert.ToInt32 rounds the remaining seconds to a whole number and the slider treats 180
        // seconds as full: 125.4 s gives about 0.70, "2:" and "05".
        System.TimeSpan ts = new System.TimeSpan(0, 0, System.Convert.ToInt32(timer));
        mslider.value = timer / 180;

        text[2].text = ts.Minutes.ToString("0") + ":";
        text[3].text = ts.Seconds.ToString("00");

        text[4].text = "目标：" + StaticDatar.Get.GetJson<LevelConfig>()[GlobalData.Instance.CurLevelID].awardCondition1.ToString();

    }


    public override void OnBack()
    {
        // Back is ignored while the result panel is open.
        if (UI_ShengLiOrBai.GetMe())
            return;


        UI_Quit.ShowOrHide(true);
        CommonFightManager.Instance.ChangeFightState(FightState.Pause);
    }
    /// <summary>
    /// 沙漏开始效果
    /// </summary>
    /// <param name="before"></param>
    /// <param name="after"></param>
    public void SandClock(FightState before, FightState after)
    {
        Log.LogMsg(string.Format("改变游戏FightState   {0} => {1}", before, after), LogLevel.Development, LogColor.Gray);
        // Fighting loops the "animation" track; any other state plays "kong" once and resets the
        // skeleton to its setup pose.
        if (after == FightState.Fighting)
        {
            sandClock.AnimationState.SetAnimation(0, "animation", true);
        }
        else if (after != FightState.Fighting)
        {
            sandClock.AnimationState.SetAnimation(0, "kong", false);
            sandClock.Skeleton.SetToSetupPose();
        }
    }
    /// <summary>
    /// Test hooks: one button adds 100 silver, the other cuts 10 seconds from the fight time.
    /// </summary>
    void TestAddSilver()
    {
        Singleton<OneFightManager>.Instance.GetMyPlayer().ChangeSilverCoin(100, true);
    }
    void TestAddSilver2()
    {
        Singleton<OneFightManager>.Instance.SetFightTime(Singleton<OneFightManager>.Instance.FightTime - 10);
    }
}
