/*
 * Spawns Spine effect prefabs and drives animations on basespine components.
 * CreateAndPlayAnimNoPool instantiates a prefab under the given parent, or under this manager, and
 * plays the animation on its root child. For non-looping clips it schedules removal through this
 * class's Destroy, which adds its own 0.1 s delay.
 */
using DG.Tweening;
using UnityEngine;

public class SpineManager : Singleton<SpineManager>
{
    public GameObject CreateAndPlayAnimNoPool(string path, string anim, Vector3 pos, Quaternion rot, Transform parent = null, bool loop = false, int trackindex = 0, float speed = 1.0f)
    {
        // A missing prefab is logged and nothing is created.
        GameObject go = ResourcesManager.Load<GameObject>(path);
        if (go == null)
        {
            Debug.LogError("要播放的特效预制体没找到：" + path);
            return null;
        }

        if (parent != null)
            go = Instantiate(go, pos, rot, parent);
        else
            go = Instantiate(go, pos, rot, this.transform);

        basespine spine = go.transform.Find("root").GetComponent<basespine>();
        spine.Init();
        spine.PlayAnim(anim, loop, trackindex, speed);
        // A 1.5 s clip fires the callback at 1.7 s, and the object is destroyed at about 1.8 s;
        // looping instances are left for the caller to remove.
        if (!loop)
        {
            float _duration = spine._SkeletonAnimation.skeleton.Data.FindAnimation(anim).Duration;
            DOVirtual.DelayedCall(_duration + 0.2f, () =>
            {
                Destroy(go);
            });
        }
        return go;
    }
    public void PlayAnim(basespine spine, string anim, bool loop = false, int trackindex = 0, float speed = 1f)
    {
        spine.Init();
        spine.PlayAnim(anim, loop, trackindex, speed);
    }
    public void StopAnim(basespine spine, string anim, int trackindex = 0)
    {
        if (spine != null)
        {
            spine.Init();
            // Clears the track only when the named animation is the skeleton's current
            // AnimationName, mixing to empty over 0.2 s.
            if (spine._SkeletonAnimation.AnimationName == anim)
            {
                spine._SkeletonAnimation.state.SetEmptyAnimation(trackindex, 0.2f);
            }
        }
    }
    public void Destroy(GameObject go)
    {
        // A null or already destroyed object is only logged.
        if (go == null)
        {
            Debug.Log("要销毁的speine不存在" + go);
            return;
        }
        Object.Destroy(go.gameObject, 0.1f);
    }

}
