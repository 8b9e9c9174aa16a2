
/// <summary>
/// Singleton facade that passes sound play and stop requests by path to SoundManager.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    public SoundItem Play(string path, bool loop = false, string group = "effect")
    {
        return SoundManager.play(path, loop, group);
    }

    public void Stop(string path)
    {
        SoundManager.stopSound(path);
    }
}
