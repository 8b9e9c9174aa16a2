/*
 * Shows the main menu UI and sets up the video ad manager with one ad type.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    private void Awake()
    {
        UI_MainMenu.ShowOrHide(true);

        YomobADManager.Instance.Init();//视频初始化

        YomobADManager.Instance.Add<YomobAd_GODAward>();
    }
}
