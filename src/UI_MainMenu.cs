/*
 * Main menu screen. Start clears Net_RoomData, calls outRoom on tyInterface, starts the looping
 * menu audio, wires the buttons and shows the gold count. The gold stays current through a
 * GlobalData gold-change callback that OnDestroy removes. The TwoPlayHeZuoMode button is hidden or
 * wired according to the version number read from StreamingAssets/JsonData/Version.txt. The static
 * kaishi flags on UI_ShengLiOrBai and UI_ShengLiOrBaiShuang are each used once: the flag is reset
 * and the matching mode screen opens immediately.
 */
using Spine;
using Spine.Unity;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;

[CreateAssetMenu]
public class UI_MainMenu : PhoneBaseUI
{
    public static string ui_name = "UI_MainMenu";

    Button SingleBtn;
    Button CooperationBtn;
    Button SkinBtn;
    Button QuitBtn;

    Text m_gold;

    private SkeletonGraphic skeleton;

    public static void ShowOrHide(bool flag)
    {
        ShowOrHide(ui_name, flag);
    }

    public static UI_MainMenu GetMe() { return (UI_MainMenu)BaseUI.getMe(ui_name); }

    void FindUI()
    {
            SingleBtn = transform.Find("Btn/main/OnePlayerButton").GetComponent<Button>();
            SkinBtn= transform.Find("Btn/main/BuyButton").GetComponent<Button>();
            CooperationBtn = transform.Find("Btn/main/TwoPlayHeZuoButton").GetComponent<Button>();
            QuitBtn= transform.Find("Btn/QuitPlayerButton").GetComponent<Button>();
            m_gold = transform.Find("BG/node/Image1/Text").GetComponent<Text>();
            // Only the first SkeletonGraphic found among the children is used, and it drives the
            // BoFang animation switch.
            skeleton = GetComponentInChildren<SkeletonGraphic>();
            StartCoroutine(BoFang());
            // When ProGameData is null, the gold label keeps the prefab's text until a gold-change
            // callback arrives.
            if (GlobalData.Instance.ProGameData != null)
            {
                m_gold.text = GlobalData.Instance.ProGameData.GoldCoins.ToString();
            }

    }

    IEnumerator BoFang()
    {
        // Waits for the jianbing clip's duration minus 0.2 s, then loops jianbing2; a 1.5 s clip
        // would switch at 1.3 s. FindAnimation returns null for an unknown clip name.
        yield return new WaitForSeconds(skeleton.SkeletonData.FindAnimation("jianbing").Duration - 0.2f);
        skeleton.AnimationState.SetAnimation(0,"jianbing2",true);
    }

    /// <summary>
    /// Re-reads the gold count from GlobalData; UI_QueRen calls this after it buys a skin.
    /// </summary>
    public void JianFen()
    {        
        if (GlobalData.Instance.ProGameData != null)
        {
            m_gold.text = GlobalData.Instance.ProGameData.GoldCoins.ToString();
        }
    }

    public override void Start()
    {
        base.Start();

        Net_RoomData.Instance.Clear();
        ty.tyInterface.getMe().outRoom();

        GlobalData.Instance.RegisterGoldCoinsChange(ChangeGold);

        Singleton<AudioManager>.Instance.Play("Prefabs/Audio/MainMenuAudio",true,"effect");
        FindUI();

        QuitBtn.onClick.AddListener(Quit);
        SkinBtn.onClick.AddListener(GouMai);
        SingleBtn.onClick.AddListener(OnePlayMode);

        // This must run after FindUI, because it hides or wires CooperationBtn.
        SetMode();

        if (UI_ShengLiOrBai.kaishi)
        {
            // Each flag is cleared before its screen opens, so the redirect happens on one menu
            // Start only.
            UI_ShengLiOrBai.kaishi = false;
            OnePlayMode();
        }

        if(UI_ShengLiOrBaiShuang.kaishi)
        {
            UI_ShengLiOrBaiShuang.kaishi = false;
            TwoPlayHeZuoMode();
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        GlobalData.Instance.UnRegisterGoldCoinsChange(ChangeGold);
    }

    private void SetMode()
    {

        string str = IOHelper.LoadJson(Application.streamingAssetsPath + "/JsonData/Version.txt");

        Debug.Log(str);
        JsonData data = JsonMapper.ToObject(str);

        // The (int) cast works only when the "version" entry is an integer. A version other than 1
        // or 2 leaves the button visible with no listener.
        int version = (int) data["version"];

        if (version == 1)
        {
            CooperationBtn.gameObject.SetActive(false);
        }
        else if(version == 2)
        {
            CooperationBtn.onClick.AddListener(TwoPlayHeZuoMode);
        }
    }

    public void OnePlayMode()
    {
        UI_NanDu.ShowOrHide(true);
    }

    public void TwoPlayHeZuoMode()
    {
        // Level 2001 is stored before the matchmaking screen opens, and it is the same id
        // UI_Double uses for its target.
        GlobalData.Instance.SetFightLevel(2001);
            UI_PiPei.ShowOrHide(true);
    }

    public void GouMai()
    {
        UI_PiFu.ShowOrHide(true);
    }

    public override void OnBack()
    {
        base.OnBack();

        Quit();
    }

    public void Quit()
    {
        UI_Quit.ShowOrHide(true);
    }

    void ChangeGold(int gold)
    {
        m_gold.text = gold.ToString();
    }
    
}
