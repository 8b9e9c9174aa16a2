/*
 * Matchmaking wait screen. Start calls jointRoom on tyInterface, hides the quit button and reveals
 * it after three seconds. While pipeiSuccess is false, Update calls reestPipei about every eight
 * seconds. PiPeiSuccess stops those retries and sets Net_RoomData.PiPeiSuccess. The quit button
 * calls outRoom, clears room data and hides the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_PiPei : PhoneBaseUI
{
    public static string uiname = "UI_PiPei";

    Button quitBtn;
    public bool pipeiSuccess;
    public float m_resetpipei;

    /// <summary>
    /// Keeping the handle lets ShowOrHideQuitBtn kill the pending reveal, so the reveal cannot
    /// re-show a button that was hidden after Start.
    /// </summary>
    Tween t;
	
    public static void ShowOrHide(bool flag)
    {
        ShowOrHide(uiname, flag);
    }

    public static UI_PiPei getMe()
    {
        return BaseUI.getMe(uiname) as UI_PiPei;
    }


    public override void Start()
    {
        base.Start();
        pipeiSuccess = false;

        quitBtn = transform.Find("ok_btn").GetComponent<Button>();
        quitBtn.gameObject.SetActive(false);
        quitBtn.onClick.AddListener(ClickQuitBtn);
        ty.tyInterface.getMe().jointRoom();

        t = DOVirtual.DelayedCall(3f, () => { quitBtn.gameObject.SetActive(true); });
    }

    public void ShowOrHideQuitBtn(bool flag)
    {
        t.Kill();
        quitBtn.gameObject.SetActive(flag);

    }

    protected override void Update()
    {
        base.Update();

        if (!pipeiSuccess)
        {
            // Frame time accumulates until it passes 8 s, for example at 8.02, then resets to 0
            // and retries, so retries repeat roughly every eight seconds.
            m_resetpipei += Time.deltaTime;
            if (m_resetpipei > 8f)
            {
                m_resetpipei = 0;
                ty.tyInterface.getMe().reestPipei();
            }
        }
    }

    void ClickQuitBtn()
    {
        ty.tyInterface.getMe().outRoom();
        pipeiSuccess = false;

        Net_RoomData.Instance.Clear();
        ShowOrHide(false);
    }

    public void PiPeiSuccess()
    {
        pipeiSuccess = true;
        Net_RoomData.Instance.PiPeiSuccess = true;
    }
}
