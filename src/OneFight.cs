/*
 * Starts the single-player scene: creates the fight and bubble manager singletons, shows the
 * standalone UI and the start countdown with its start flag set, then stops the main menu music
 * and plays the fight music.
 */
using UnityEngine;

/// <summary>
/// 单机游戏场景
/// </summary>
public class OneFight : MonoBehaviour
{
    private void Awake()
    {
        //管理器载入
        Singleton<OneFightManager>.getMe();
        Singleton<BubbleManager>.getMe();
        //界面载入
        UI_Standlone.ShowOrHide(true);
        UI_StartCountDown.ShowOrHide(true);
        UI_StartCountDown.getMe().start = true;
        Singleton<AudioManager>.Instance.Stop(ProConst.Audio_MainMenuAudio);//切换场景时使主菜单界面的背景音乐停止
        Singleton<AudioManager>.Instance.Play(ProConst.Audio_GameFightBGAudio, true, "effect");//播放单机游戏背景音乐
    }
}
