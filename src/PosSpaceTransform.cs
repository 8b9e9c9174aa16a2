/*
 * Places a UI element over a world position through one shared MonoBehaviour. Instance returns the
 * scene's component, adding one on a new GameObject named after the type if none exists, and Awake
 * makes itself the instance and caches the UI camera and Camera.main. Both conversion methods
 * project the target to screen pixels with the game camera, map that point into the element's own
 * rectangle as seen by the UI camera, and set the element's localPosition to the result.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//场景空间坐标转换 
public class PosSpaceTransform : MonoBehaviour
{
    private static PosSpaceTransform _instance;
    public static PosSpaceTransform Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PosSpaceTransform>();
                if (_instance == null)
                {
                    var go = new GameObject();
                    _instance = go.AddComponent<PosSpaceTransform>();
                    go.name = _instance.GetType().ToString();
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// UI摄像机
    /// </summary>
    private Camera uiCamera;

    /// <summary>
    /// 游戏内的摄像机
    /// </summary>
    private Camera main;

    private void Awake()
    {
        _instance = this;
        Init();
    }

    private void Init()
    {
        // Requires a GameObject tagged UICamera carrying a Camera to exist when Awake runs, since
        // both conversions use it.
        uiCamera = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
        main = Camera.main;
    }

    /// <summary>
    /// Ui坐标转世界坐标
    /// </summary>
    /// <param name="tras">需要转换的ui挂载transorm</param>
    /// <param name="target">世界坐标</param>
    public void UI2Wrold(RectTransform tras, Vector3 target)
    {
        //先把世界坐标转换为屏幕坐标
        var screenPos = (Vector2)main.WorldToScreenPoint(target);
        //声明中间变量代表坐标
        Vector2 localPos;
        //把屏幕坐标转换为ui坐标
        RectTransformUtility.ScreenPointToLocalPointInRectangle(tras, screenPos, uiCamera, out localPos);
        //将ui坐标赋值到transform中
        tras.localPosition = localPos;
    }

    /// <summary>
    /// 世界坐标转Ui坐标
    /// </summary>
    /// <param name="tras"></param>
    /// <param name="target"></param>
    public void World2UI(RectTransform tras, Vector3 target)
    {
        //先把世界坐标转换为屏幕坐标
        var screenPos = (Vector2)main.WorldToScreenPoint(target);
        //声明中间变量代表坐标
        Vector2 localPos;
        //把屏幕坐标转换为ui坐标
        RectTransformUtility.ScreenPointToLocalPointInRectangle(tras, screenPos, uiCamera, out localPos);
        //将ui坐标赋值到transform中
        tras.localPosition = localPos;
    }
}


public class SubMono : Singleton<SubMono> { }
