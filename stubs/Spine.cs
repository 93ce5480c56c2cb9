// Stand-in for Spine's runtime: it keeps the animation set on each track, and draws nothing.
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        public string Name;
    }

    public class TrackEntry
    {
        public Animation Animation;
    }

    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> _tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) =>
            _tracks[trackIndex] = new TrackEntry { Animation = new Animation { Name = animationName } };

        public TrackEntry GetCurrent(int trackIndex) => _tracks.GetValueOrDefault(trackIndex);
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : UnityEngine.MonoBehaviour
    {
        public AnimationState state;

        void Awake()
        {
            state = new AnimationState();
        }
    }
}
