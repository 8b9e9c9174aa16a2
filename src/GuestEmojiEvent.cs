/*
 * Plays timed emoji animations above a guest. Events are loaded from static JSON and sorted by
 * timeLine, so Update only has to check the head of the list: once the clock passes it and the
 * guest is still Waiting, the event plays and is removed, at most one per frame.
 */
using DG.Tweening;
using Spine.Unity;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GuestEmojiEvent : MonoBehaviour
{
    private Guest guest;
    private Transform root;
    public List<GuestEmojiEventConfig> config;
    public float timeLine;

    void Awake()
    {
        config = new List<GuestEmojiEventConfig>(StaticDatar.Get.GetJsonList<GuestEmojiEventConfig>());
        config.Sort((a, b) => a.timeLine.CompareTo(b.timeLine));
        guest = GetComponent<Guest>();
        root = transform.Find("emojiRoot");
    }
    void Update()
    {
        if (CommonFightManager.Instance.FightState != FightState.Fighting)
        {
            return;
        }
        // The clock advances on every Fighting frame regardless of the guest's state.
        timeLine += Time.deltaTime;
        if (guest.State == GuestState.Waiting)
        {
            if (config.Count > 0)
            {
                if (timeLine >= config[0].timeLine)
                {
                    Play(config[0]);
                    config.RemoveAt(0);
                }
            }
        }
    }

    public void Play(GuestEmojiEventConfig config)
    {
        Debug.Log("[客人] 表情事件：" + config.ToString());
        string path = "Prefabs/Emoji/" + config.name;
        GameObject go = ProResourcesManager.Instance.Create(path, root, false);
        go.transform.position = root.position;
        SkeletonAnimation anim = go.transform.Find("root").GetComponent<SkeletonAnimation>();
        anim.AnimationState.SetAnimation(0, "fennu", true);
        // Loop time is one animation length times playTimes, e.g. 1.5 s × 2 = 3 s; then the track
        // fades to empty over 0.2 s and the object is destroyed after waitTime.
        DOVirtual.DelayedCall(anim.AnimationState.GetCurrent(0).AnimationEnd * config.playTimes, () =>
        {
            anim.AnimationState.SetEmptyAnimation(0, 0.2f);
            DOVirtual.DelayedCall(config.waitTime, () =>
            {
                Destroy(go);
            });
        });
    }
}
