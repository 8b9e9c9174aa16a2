/// <summary>
/// Describes one ad placement by its scene id, with optional delegates that YomobADManager invokes
/// for events on that scene. YomobAd_GODAward fixes its id in the constructor.
/// </summary>
public class BaseYomobAd
{
    public string sceneid { get; protected set; }
    public System.Action<string, string> OnAdShowSuccess;
    public System.Action<string, string, string> OnAdShowFailed;
    public System.Action<string, string, bool> OnAdClose;
    public System.Action<string, string> OnAdClick;
}

public class YomobAd_GODAward : BaseYomobAd
{
    public YomobAd_GODAward()
    {
        sceneid = "YOUR_YOMOB_SCENE_ID";
    }
}
