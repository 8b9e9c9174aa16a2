/// <summary>
/// 声音分组名
/// </summary>
public class AudioExtend
{
    public class PoolID
    {
        public const string effect = "effect";
    }
}
