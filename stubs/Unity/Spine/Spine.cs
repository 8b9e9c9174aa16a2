// Stand-in for the Spine runtime (namespace Spine): animation data and the per-track animation state; nothing is drawn.
using System.Collections.Generic;
using System.Globalization;

namespace Spine
{
    public class Animation
    {
        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; private set; }
        public float Duration { get; set; }
    }

    public class SkeletonData
    {
        private readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();

        /// <summary>Reads "name:seconds" entries (a bare name lasts 1 s).</summary>
        public SkeletonData(IEnumerable<string> entries)
        {
            if (entries == null) return;
            foreach (string entry in entries)
            {
                int colon = entry.LastIndexOf(':');
                string name = colon < 0 ? entry : entry.Substring(0, colon);
                float seconds = colon < 0 ? 1f : float.Parse(entry.Substring(colon + 1), CultureInfo.InvariantCulture);
                animations[name] = new Animation(name, seconds);
            }
        }

        /// <summary>An animation the component does not list lasts 1 s.</summary>
        public Animation FindAnimation(string animationName)
        {
            Animation a;
            // Spine returns null for a name it does not know; this stub makes and keeps a new
            // animation instead.
            if (!animations.TryGetValue(animationName, out a))
            {
                a = new Animation(animationName, 1f);
                animations[animationName] = a;
            }
            return a;
        }
    }

    public class Skeleton
    {
        public Skeleton(SkeletonData data)
        {
            Data = data;
        }

        public SkeletonData Data { get; private set; }

        /// <summary>Bones and slots back to the setup pose; there is no pose to keep here.</summary>
        public void SetToSetupPose()
        {
        }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }

        public float AnimationEnd
        {
            get { return Animation.Duration; }
        }
    }

    public class AnimationState
    {
        private readonly SkeletonData data;
        private readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public AnimationState(SkeletonData data)
        {
            this.data = data;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            // loop is ignored here, and an unknown name gets a 1 s animation, where Spine's
            // SetAnimation throws.
            return Set(trackIndex, data.FindAnimation(animationName));
        }

        /// <summary>Mixes the track out to the empty animation.</summary>
        public TrackEntry SetEmptyAnimation(int trackIndex, float mixDuration)
        {
            // mixDuration is ignored and the track switches at once, where Spine mixes the old
            // animation out over that time.
            return Set(trackIndex, new Animation("<empty>", 0f));
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry e;
            tracks.TryGetValue(trackIndex, out e);
            return e;
        }

        private TrackEntry Set(int trackIndex, Animation animation)
        {
            TrackEntry e = new TrackEntry { Animation = animation };
            tracks[trackIndex] = e;
            return e;
        }
    }
}
