/*
 * Plays emoji events over a waiting guest on the room owner. A timer counts up every frame, and
 * while the guest is Waiting each configured event fires once its timeLine is reached, in
 * ascending order, and is also sent to clients. Play spawns the named emoji prefab, loops its
 * animation playTimes times, fades it out and destroys it after waitTime.
 */
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class Net_GuestEmojiEvent : MonoBehaviour
{
    private Net_Guest guest;
    private Transform root;

    public  List<GuestEmojiEventConfig> config;
    public float timeLine;
    private void Awake()
    {
        // This is a sorted copy of the config, so only the earliest event ever needs checking.
        config = new List<GuestEmojiEventConfig>(StaticDatar.Get.GetJsonList<GuestEmojiEventConfig>());
        config.Sort((a, b) => 
        {
            return a.timeLine.CompareTo(b.timeLine);
        });
        guest = GetComponent<Net_Guest>();
        root = transform.Find("emojiRoot");
    }

    private void Update()
    {
        if(!ty.tyConfig.isRoomOwer())
        {
            return;
        }
        // The timer keeps running even when the guest is not Waiting, so overdue events hold until
        // Waiting and then fire one per frame.
        timeLine += Time.deltaTime;
        
        if (guest.State == GuestState.Waiting && config.Count>0 && timeLine>=config[0].timeLine)
        {
            Play(config[0]);
            config.RemoveAt(0);
        }

    }

    public void Play(GuestEmojiEventConfig config)
    {
        Play(config.name, config.playTimes, config.waitTime);
        if(ty.tyConfig.isRoomOwer())
        {
            msgServerNPC_Guest_Emoji.getMe().Send(guest.syncobj.m_objectId, config.name, config.playTimes, config.waitTime);
        }
    }

    public void Play(string name, int playTimes, float waitTime)
    {
        Log.LogMsg($"[客人] 表情事件：{name}", LogLevel.Development, LogColor.Gray);

        string path = "Prefabs/Emoji/" + name;
        var go = Singleton<ProResourcesManager>.Instance.Create(path, root, false);
        go.transform.position = root.position;

        var anim = go.transform.Find("root").GetComponent<SkeletonAnimation>();

        anim.AnimationState.SetAnimation(0, "fennu", true);
        // Delay is one loop length times playTimes, e.g. 1.5 s × 3 = 4.5 s; then a 0.2 s fade to
        // empty, then destruction after waitTime.
        DG.Tweening.DOVirtual.DelayedCall(anim.AnimationState.GetCurrent(0).AnimationEnd* playTimes, () =>
         {
             anim.AnimationState.SetEmptyAnimation(0, 0.2f);

             DG.Tweening.DOVirtual.DelayedCall(waitTime, () =>
             {
                 Object.Destroy(go);
             });
         });
    }
}
