/*
 * Quit confirmation dialog. Confirming quits the application when the main menu is registered;
 * otherwise it calls outRoom on tyInterface, stops all sounds and loads the MainMenu scene. Cancel
 * or back hides the dialog and sets the fight state back to Fighting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_Quit : PhoneBaseUI
{
    static string ui_name="UI_Quit";

    Button okbtn;
    Button cancelbtn;

    public static void ShowOrHide(bool flag)
    {
        ShowOrHide(ui_name, flag);
    }

    void FindUI()
    {
        okbtn = transform.Find("okbtn").GetComponent<Button>();
        cancelbtn = transform.Find("cancelbtn").GetComponent<Button>();

    }

    public override void Start()
    {
        base.Start();
        FindUI();
        okbtn.onClick.AddListener(Sure);
        cancelbtn.onClick.AddListener(Cancel);
    }

    public override void OnBack()
    {
        Cancel();
    }

    void Sure()
    {
        // UnityEngine.Object's bool conversion makes this false for both null and destroyed
        // instances, so only a live main menu counts.
        if (UI_MainMenu.GetMe())
        {
           Application.Quit();
        }
        else
        {
            ty.tyInterface.getMe().outRoom();
            SoundManager.stopAll();
            Singleton<ProSceneManager>.Instance.Load("MainMenu");
        }
    }

    void Cancel()
    {
        ShowOrHide(false);
       // This runs on every cancel, and UI_Double's SandClock handler turns the Fighting state
       // into the looping sand clock animation.
       CommonFightManager.Instance.ChangeFightState(FightState.Fighting);
    }

}
