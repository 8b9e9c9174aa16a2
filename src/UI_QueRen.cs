/*
 * Confirmation dialog whose target index is stored in a static field by ShowOrHide. Confirming
 * plays a sound, buys and equips skin myindex through GlobalData, closes this dialog and UI_PiFu,
 * refreshes the main menu gold and shows a tip at the world origin. Cancel or back only closes the
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_QueRen : PhoneBaseUI {
    static string ui_name = "UI_QueRen";
    Button okbtn;
    Button cancelbtn;
    static int myindex;

    public static void ShowOrHide(bool flag ,int index)
    {
        ShowOrHide(ui_name, flag);
        // The index is stored after the show call, and every close passes 0, so myindex is reset
        // once the dialog is dismissed.
        myindex = index;
    }

    void FindUI()
    {
        okbtn = transform.Find("ok_btn").GetComponent<Button>();
        cancelbtn = transform.Find("cancel_btn").GetComponent<Button>();
    }

    public override void Start()
    {
        base.Start();
        FindUI();
        okbtn.onClick.AddListener(QueRen);
        cancelbtn.onClick.AddListener(Cancel);
    }

    void QueRen()
    {
        Singleton<AudioManager>.Instance.Play("Prefabs/Audio/OperationSucessAudio",false,"effect");
        print(myindex+"购买的索引");
        GlobalData.Instance.BuySkin(myindex);
        GlobalData.Instance.SetCurSkin(myindex);

        ShowOrHide(false, 0);
            UI_PiFu.ShowOrHide(false);
            // The result of UI_MainMenu.GetMe is dereferenced directly, so confirming relies on
            // the main menu being registered.
            UI_MainMenu.GetMe().JianFen();
        TipUIManager.Instance.Open<OperationTips>().SetTipsText("穿戴成功!",Vector3.zero);
    }

    public override void OnBack()
    {
        Cancel();
    }

    void Cancel()
    {
        ShowOrHide(false, 0);
    }
}
