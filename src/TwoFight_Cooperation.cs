/*
 * Starts the cooperation two-player scene: creates the Net_CooperationFightManager and
 * Net_BubbleManager singletons, shows the double UI and the start countdown, and swaps the main
 * menu music for the fight music. Unlike the single-player scene, it does not set the countdown's
 * start flag.
 */
using UnityEngine;
/// <summary>
/// 双机游戏场景--合作模式
/// </summary>
public class TwoFight_Cooperation : MonoBehaviour
{
    private void Awake()
    {
        //管理器载入
        Singleton<Net_CooperationFightManager>.getMe();
        Singleton<Net_BubbleManager>.getMe();

        //界面载入
        UI_Double.ShowOrHide(true);
        UI_StartCountDown.ShowOrHide(true);

        Singleton<AudioManager>.Instance.Stop(ProConst.Audio_MainMenuAudio);//切换场景时使主菜单界面的背景音乐停止
        Singleton<AudioManager>.Instance.Play(ProConst.Audio_GameFightBGAudio, true, "effect");//播放游戏背景音乐
    }
}
