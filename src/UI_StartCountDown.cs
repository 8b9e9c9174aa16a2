/*
 * Counts down before a fight and then starts it for the current level. Nothing counts until start
 * is true; once time reaches zero, levels 1001, 1002 and 1003 start OneFightManager's fight, 2001
 * starts Net_CooperationFightManager's, 2002 starts neither, and the panel hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_StartCountDown : PhoneBaseUI
{
    public static string uiname = "UI_StartCountDown";
    public float time = 3;
    public Text timeText;
    public bool start = false;

    public static UI_StartCountDown ShowOrHide(bool flag)
    {
        return BaseUI.ShowOrHide(uiname, flag) as UI_StartCountDown;
    }

    public static UI_StartCountDown getMe()
    {
        return BaseUI.getMe(uiname) as UI_StartCountDown;
    }

    public override void Start()
    {
        base.Start();
        // In level 2001 a client that is not the room owner sends msgRoomEnterSceneSuccess with
        // the current level ID.
        if(GlobalData.Instance.IsLevel(2001) && !ty.tyConfig.isRoomOwer())
        {
            msgRoomEnterSceneSuccess.getMe().Send(GlobalData.Instance.CurLevelID);
        }
    }

    public override void OnBack()
    {

    }

    protected override void Update()
    {
        base.Update();
        if (!start)
            return;

        this.time -= Time.deltaTime;
        // Mathf.RoundToInt shows 2.6 s left as 3 and 2.4 s as 2.
        timeText.text = Mathf.RoundToInt(time).ToString();

        if(time <= 0)
        {
            if (GlobalData.Instance.CurLevelID == 1001 || GlobalData.Instance.CurLevelID == 1002 || GlobalData.Instance.CurLevelID == 1003)
            {
                Singleton<OneFightManager>.Instance.StartFight();
            }
            else if (GlobalData.Instance.CurLevelID == 2001)
            {
                Singleton<Net_CooperationFightManager>.Instance.StartFight();
            }
            else if (GlobalData.Instance.CurLevelID == 2002)
            {
            }

            ShowOrHide(false);
        }
    }
}
