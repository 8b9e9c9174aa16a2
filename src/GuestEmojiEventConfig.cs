/// <summary>
/// GuestEmojiEvent配置文件
/// </summary>
[System.Serializable]
public class GuestEmojiEventConfig
{
    /// <summary>
    /// 时间轴上的id
    /// </summary>
    public int id;

    /// <summary>
    /// 时间轴的名称
    /// </summary>
    public string name;

    /// <summary>
    /// 开始显示时间
    /// </summary>
    public float timeLine;

    /// <summary>
    /// 开始显示时间到关闭显示的次数
    /// </summary>
    public int playTimes;

    /// <summary>
    /// 关闭显示到动画重新播放停顿的时间
    /// </summary>
    public float waitTime;

    /// <summary>
    /// For logging only: shows all five fields on one line.
    /// </summary>
    public override string ToString()
    {
        return string.Format("id:{0},name:{1},时间:{2},播放次数:{3},停顿时间:{4}", id, name, timeLine, playTimes, waitTime);
    }
}
