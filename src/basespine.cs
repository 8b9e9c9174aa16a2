/*
 * Wraps a Spine SkeletonAnimation and starts a named animation on a chosen track.
 */
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Spine 动画包装
/// </summary>
public class basespine : MonoBehaviour
{
    public SkeletonAnimation _SkeletonAnimation;

    public void Init()
    {
        // Init must run before PlayAnim; it fetches the component only when none was assigned.
        if (_SkeletonAnimation == null)
        {
            _SkeletonAnimation = GetComponent<SkeletonAnimation>();
        }
    }

    /// <summary>
    /// speed 未用：按原速播放
    /// </summary>
    public void PlayAnim(string anim, bool loop, int trackindex, float speed)
    {
        // SetAnimation replaces whatever was playing on that track.
        _SkeletonAnimation.state.SetAnimation(trackindex, anim, loop);
    }
}
