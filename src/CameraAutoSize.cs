using UnityEngine;

/// <summary>
/// The target size is 1280x768, a 5:3 aspect ratio of about 1.67.
/// </summary>
public class CameraAutoSize : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        //相机的rect.width
        var cameraWidth = this.GetComponent<Camera>().rect.width;
        //屏幕的宽度
        var screenWidth = Screen.width;
        //屏幕的高度
        var screenHeight = Screen.height;
    }

    /// <summary>
    /// 目标宽度
    /// </summary>
    float sorWidth = 1280;
    /// <summary>
    /// 目标高度
    /// </summary>
    float sorHeight = 768;
}
