// Stand-in for the Spine Unity runtime (namespace Spine.Unity): skeleton components whose animation lengths come from
// the serialized `animations` list of "name:seconds" entries (a prefab sets it); nothing is drawn.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Spine;
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    /// <summary>Each component's skeleton and state, made on first use; kept outside the component so that a copy
    /// made by Instantiate starts with its own.</summary>
    internal static class SpineStates
    {
        private static readonly ConditionalWeakTable<Component, Skeleton> skeletons = new ConditionalWeakTable<Component, Skeleton>();
        private static readonly ConditionalWeakTable<Component, Spine.AnimationState> states = new ConditionalWeakTable<Component, Spine.AnimationState>();

        internal static Skeleton SkeletonOf(Component c, List<string> animations)
        {
            return skeletons.GetValue(c, _ => new Skeleton(new SkeletonData(animations)));
        }

        internal static Spine.AnimationState StateOf(Component c, Skeleton skeleton)
        {
            return states.GetValue(c, _ => new Spine.AnimationState(skeleton.Data));
        }
    }

    public class SkeletonRenderer : MonoBehaviour
    {
        public List<string> animations = new List<string>();

        public Skeleton skeleton
        {
            get { return SpineStates.SkeletonOf(this, animations); }
        }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        public Spine.AnimationState AnimationState
        {
            get { return SpineStates.StateOf(this, skeleton); }
        }

        public Spine.AnimationState state
        {
            get { return AnimationState; }
        }

        /// <summary>The name of the animation on track 0, or null when none is set.</summary>
        public string AnimationName
        {
            get
            {
                TrackEntry e = AnimationState.GetCurrent(0);
                return e == null ? null : e.Animation.Name;
            }
        }
    }

    public class SkeletonGraphic : MaskableGraphic
    {
        public List<string> animations = new List<string>();

        public Skeleton Skeleton
        {
            get { return SpineStates.SkeletonOf(this, animations); }
        }

        public SkeletonData SkeletonData
        {
            get { return Skeleton.Data; }
        }

        public Spine.AnimationState AnimationState
        {
            get { return SpineStates.StateOf(this, Skeleton); }
        }
    }
}
