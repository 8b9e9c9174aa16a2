/*
 * Displays a two-sided match HUD that is refreshed every frame from Net_CooperationFightManager.
 * It shows each side's silver, the fight time as minutes and seconds with a slider, and the
 * current total silver against a target taken from level 2001's awardCondition1. Start looks up
 * the child widgets, labels which column belongs to the local player, and subscribes the spine
 * sand clock to fight state changes. The clock loops while the state is Fighting and is reset to
 * an empty pose for any other state.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class UI_Double : PhoneBaseUI
{
    public static string ui_name="UI_Double";

    Text [] text;
    private Slider mslider;
    public SkeletonGraphic sandClock;


    public Button backBtn;

    public static void ShowOrHide(bool flag)
    {
        ShowOrHide(ui_name,flag);
    }

    public static UI_Double getMe()
    {
        return (UI_Double) BaseUI.getMe(ui_name);
    }

    void FindUI()
    {
        // The array has nine slots, but only indices 0–4 and 6–8 are assigned here, so index 5
        // stays null.
        text = new Text[9];
        text[0] = transform.Find("BG/nameleft/Name").GetComponent<Text>();
        text[1]= transform.Find("BG/nameleft/Silver").GetComponent<Text>();
        text[2] = transform.Find("BG/time/Time").GetComponent<Text>();
        text[6]= transform.Find("BG/time/Time1").GetComponent<Text>();
        text[3] = transform.Find("BG/nameright/Name1").GetComponent<Text>();
        text[4] = transform.Find("BG/nameright/Silver1").GetComponent<Text>();
        text[7] = transform.Find("BG/silver/Target").GetComponent<Text>();
        text[8]= transform.Find("BG/silver/Current").GetComponent<Text>();

        mslider = transform.Find("BG/time/Slider").GetComponent<Slider>();
        // The target label is fixed once at startup from LevelConfig entry 2001, the same level id
        // that UI_MainMenu.TwoPlayHeZuoMode sets.
        text[7].text = "目标:" +
                       StaticDatar.Get.GetJson<LevelConfig>()[2001]
                           .awardCondition1;

        backBtn = transform.Find("BackBtn").GetComponent<Button>();

    }

    public override void Start()
    {
        base.Start();
        DisableKeys = false;
        FindUI();
        backBtn.onClick.AddListener(OnBack);

        CommonFightManager.Instance.OnChangeFightState += SandClock;
        SetName();


    }

    protected override void Update()
    {
        base.Update();
        float time = Singleton<Net_CooperationFightManager>.Instance.FightTime;
        text[1].text = Singleton<Net_CooperationFightManager>.Instance.LeftSilver+"";
        text[4].text = Singleton<Net_CooperationFightManager>.Instance.RightSilver+"";
        // For time = 125, this writes "2:", the line below writes "05" (125 % 60 = 5, padded to
        // two digits), and the slider gets 125/180 ≈ 0.69, reaching 1 at 180 when the slider keeps
        // its default 0–1 range.
        text[2].text = Mathf.FloorToInt(time / 60f) + ":";
        mslider.value = time / 180f;
        text[6].text = Mathf.FloorToInt(time % 60f).ToString("00");
        text[8].text = ("当前:" + Singleton<Net_CooperationFightManager>.Instance.TotalSilver);
    }

    public override void OnBack()
    {
        UI_Quit.ShowOrHide(true);
    }
    
    public void SandClock(FightState before,FightState after)
    {
        Debug.Log("change "+before+after);
        if (after == FightState.Fighting)
        {
            sandClock.AnimationState.SetAnimation(0, "animation", true);
        }

        // This condition is the exact complement of the one above, so exactly one branch runs for
        // each state change.
        if (after != FightState.Fighting)
        {
            sandClock.AnimationState.SetAnimation(0, "kong", false);
            // Returning the skeleton to its setup pose clears whatever pose the looping animation
            // left behind, rather than freezing it mid-frame.
            sandClock.Skeleton.SetToSetupPose();
        }
    }

    public void SetName()
    {
        // IsLeftPlayer decides which column gets the local-player label; the silver columns in
        // Update stay bound to left and right no matter which side is local.
        if (Singleton<Net_CooperationFightManager>.Instance.IsLeftPlayer())
        {
            text[0].text = "我方";
            text[3].text = "对方";
        }
        else
        {
            text[0].text = "对方";
            text[3].text = "我方";
        }
    }

}
