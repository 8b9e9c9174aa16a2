/*
 * Drives the login scene. On Awake it switches to full screen, initializes player data, installs a
 * callback object on the ty interface and preloads three config tables. After time seconds have
 * passed it asks the scene manager to load the main menu.
 */
using ty;
using UnityEngine;
/// <summary>
/// 登录场景
/// </summary>
public class Login : MonoBehaviour
{
    /// <summary>
    /// 关闭的时间
    /// </summary>
    public float time = 1;
    private void Awake()
    {
        SetScreen();

        GlobalData.Instance.LoginInit();//玩家初始化

        //回调
        TyCallBack call = new TyCallBack();
        ty.tyInterface.getMe().m_tyInterfaceCallBack = call;

        PreLoad();//预加载
    }

    private void PreLoad()
    {
        StaticDatar.Get.GetJson<FoodMaterialConfig>();
        StaticDatar.Get.GetJson<LevelConfig>();
        StaticDatar.Get.GetJson<SkinConfig>();
    }



    // Update is called once per frame
    void Update()
    {
        if (time > 0)
        {
            time -= Time.deltaTime;
            // Clamped to zero so that CanLogin stays true once the countdown ends.
            if (time <= 0)
            {
                time = 0;
            }
        }
        if (CanLogin())
        {
            // Called on every frame after the countdown is over, until the new scene replaces this
            // one.
            Singleton<ProSceneManager>.Instance.Load(ProConst.Scene_MainMenu);
        }

    }


    /// <summary>
    /// 是否可以登录
    /// </summary>
    /// <returns></returns>
    private bool CanLogin()
    {
        return time <= 0;
    }

    private void SetScreen()
    {
        //全部分辨率
        Resolution[] mResolution = Screen.resolutions;

        Screen.fullScreen = true;

    }
}
