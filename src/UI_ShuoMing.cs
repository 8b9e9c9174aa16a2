/*
 * Shows the game's instruction text; Back, used by both the button and OnBack, hides the panel and
 * sets the fight state to Fighting.
 */
using UnityEngine;
using UnityEngine.UI;
public class UI_ShuoMing : PhoneBaseUI
{   
    public static string ui_name = "UI_ShuoMing";

    public Text info;

    public Button backBtn;

    public static UI_ShuoMing GetMe()
    {
        return BaseUI.getMe(ui_name) as UI_ShuoMing;
    }

    public static void ShowOrHide(bool flag)
    {
        BaseUI.ShowOrHide(ui_name, flag);
    }

    void Awake()
    {
        // backBtn is found here before Start adds its listener; info must already be assigned on
        // the component because nothing here looks it up.
        backBtn = transform.Find("BackBtn").GetComponent<Button>();
    }
    public override void Start()
    {
        base.Start();
        backBtn.onClick.AddListener(Back);
        info.text = "　　根据顾客的要求，制作相应的煎饼，记住每样食材烧熟的所需时间，切记不要烧焦了，生的食物顾客也是不要的哦。";
    }
    private void Back()
    {
        UI_ShuoMing.ShowOrHide(false);
        CommonFightManager.Instance.ChangeFightState(FightState.Fighting);
    }
    public override void OnBack()
    {
        this.Back();
    }
}
