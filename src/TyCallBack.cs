/*
 * Reacts to room events from the ty networking layer. When a player leaves or a rejoin fails
 * during the "TwoHeZuoFight" scene, a tip window opens unless the result window is already
 * showing, and a leave also switches the fight state to PlayerOut. createscene ends matchmaking
 * and starts a coroutine on SubMono, which loads the current level's scene once room data is
 * ready. A successful rejoin sends this player's match data again.
 */
using DG.Tweening;
using Newtonsoft.Json.Linq;
using System.Collections;
using ty;
using UnityEngine;
using UnityEngine.SceneManagement;

internal class TyCallBack : tyInterfaceCallBack
{
    public override void playin(int playid)
    {
        Debug.Log("...玩家进入房间：" + playid);
    }
    public override void playout(int playid)
    {
        Debug.Log("...玩家退出房间：" + playid);
        if(SceneManager.GetActiveScene().name == "TwoHeZuoFight")
        {
            CommonFightManager.Instance.ChangeFightState(FightState.PlayerOut);
            // Fewer players than g_playsize means the other player left; a full room means a
            // network problem, and each case shows its own message.
            if (roomPlayerMgr.getMe().getPlayerCount() < tyConfig.g_playsize)
            {
                // The tip is skipped while the result window exists.
                if (UI_ShengLiOrBaiShuang.GetMe() == null)
                    UI_NetTips.ShowOrHide(true, "对方退出游戏，点确定回游戏首页!");

            }
            else
            {
                if (UI_ShengLiOrBaiShuang.GetMe() == null)
                    UI_NetTips.ShowOrHide(true, "网络异常，点确定回游戏首页!");
            }
        }
    }
    public override void createObj(int objid, float x)
    {
    }
    public override void deleteObj(int objid)
    {
    }

    public override void createscene()
    {
        //关闭界面
        UI_PiPei.getMe().ShowOrHideQuitBtn(false);
        UI_PiPei.getMe().PiPeiSuccess();
        //创建玩家和场景
        Singleton<SubMono>.Instance.StartCoroutine(CreateScene());
    }
    /// <summary>
    /// Sends the player id, nickname, current skin and room-owner flag. GlobalData must have loaded
    /// the profile by then, or reading NickName throws.
    /// </summary>
    public override void onjointRoomServerOk(JObject jo)
    {
        //重连成功。
        msgRoomPiPeiData.getMe().Send(tyConfig.g_ty_playid, GlobalData.Instance.ProGameData.NickName, GlobalData.Instance.CurSkin, tyConfig.isRoomOwer());
    }
    public override void onjointRoomServerError(string json)
    {
        //重连失败。
        if (SceneManager.GetActiveScene().name == "TwoHeZuoFight")
        {
            // Same branching as playout, but without changing the fight state.
            if (roomPlayerMgr.getMe().getPlayerCount() < tyConfig.g_playsize)
            {
                if (UI_ShengLiOrBaiShuang.GetMe() == null)
                    UI_NetTips.ShowOrHide(true, "对方退出游戏，点确定回游戏首页!");

            }
            else
            {
                if (UI_ShengLiOrBaiShuang.GetMe() == null)
                    UI_NetTips.ShowOrHide(true, "网络异常，点确定回游戏首页!");
            }
        }
    }
    private IEnumerator CreateScene()
    {
        // Waits one frame at a time until Net_RoomData reports that its data is set.
        while (!Net_RoomData.Instance.SetDataSuccess)
        {
            yield return null;
        }
        // Loads the scene named in the LevelConfig for CurLevelID after a 1-second DOTween delay.
        DOVirtual.DelayedCall(1,() =>
        {
            SceneManager.LoadScene(StaticDatar.Get.GetJson<LevelConfig>()[GlobalData.Instance.CurLevelID].scene);
        });
       
    }
}
