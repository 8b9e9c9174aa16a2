/*
 * Static recorder of sound requests: each play call appends to played and looping ones also to
 * playing, while the stop methods prune playing only.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 声音管理。这里没有音频设备，它是设备的替身：记下放了什么（played）、什么还在响（playing）。
/// 声音没有时长，不循环的放完即止，只进 played；循环的留在 playing 里直到被停掉。
/// </summary>
public class SoundManager
{
    /// <summary>
    /// 放过的声音，按顺序
    /// </summary>
    public static List<SoundItem> played = new List<SoundItem>();
    /// <summary>
    /// 还在响的声音
    /// </summary>
    public static List<SoundItem> playing = new List<SoundItem>();

    public static SoundItem play(string path, bool loop, string group)
    {
        SoundItem item = new SoundItem(path, loop, group);
        played.Add(item);
        if (loop)
        {
            // Playing a looping path twice adds two entries; stopSound later removes both.
            playing.Add(item);
        }
        Debug.Log("[声音] 播放 " + path + (loop ? " (循环)" : "") + " " + group);
        return item;
    }

    public static void stopSound(string path)
    {
        // Matching is by path alone, not group or item; played keeps the full history.
        playing.RemoveAll(item => item.path == path);
    }

    public static void stopAll()
    {
        playing.Clear();
    }
}
