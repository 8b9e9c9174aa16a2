/*
 * A modal network notice. ShowOrHide stores the message in showInfo when opening, and Update
 * copies it to the label whenever they differ, so a message set before Start still appears. OK
 * calls outRoom on tyInterface, hides the notice, stops all sounds and loads the MainMenu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class UI_NetTips : PhoneBaseUI
{
    public static string uiname = "UI_NetTips";

    public Button OkBtn;
    public string showInfo = "";
    public Text textInfo;

    
    public static void ShowOrHide(bool flag, string shouText="")
    {
        UI_NetTips ui_netTips = BaseUI.ShowOrHide(uiname, flag) as UI_NetTips;
        if (flag)
        {
            // The text is stored only when showing; hiding leaves showInfo unchanged.
            ui_netTips.showInfo = shouText;
        }
    }

    public override void Start()
    {
        base.Start();
        transform.DOScale(0f, .5f).From().SetEase(Ease.OutBack);
        // The OK listener is added only after the 0.5 s pop-in, so clicks during the animation do
        // nothing.
        DOVirtual.DelayedCall(.5f, () => { OkBtn.onClick.AddListener(ClickOK); });

    }
    protected override void Update()
    {
        base.Update();
        if (textInfo.text != this.showInfo)
        {
            textInfo.text = this.showInfo;
        }
    }

    void ClickOK()
    {
        ty.tyInterface.getMe().outRoom();
        ShowOrHide(false, "");
        SoundManager.stopAll();
        SceneManager.LoadScene("MainMenu");

    }
}
