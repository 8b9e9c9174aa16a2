/// <summary>
/// 一个播放中的声音（音频设备的替身：只记下放的是什么）
/// </summary>
public class SoundItem
{
    public string path;
    public bool loop;
    public string group;

    /// <summary>
    /// Stores the three values as given; SoundManager.stopSound matches entries by path.
    /// </summary>
    public SoundItem(string path, bool loop, string group)
    {
        this.path = path;
        this.loop = loop;
        this.group = group;
    }
}
