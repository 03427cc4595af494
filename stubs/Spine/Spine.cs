// Stand-in for Spine (spine-unity): skeleton animations that remember the animation set on each track and draw nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class AnimationState
    {
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);

        /// <summary>The animation's own events; a blank skeleton has none.</summary>
        public event EventDelegate Event { add { } remove { } }

        internal readonly Dictionary<int, string> tracks = new Dictionary<int, string>();

        public void SetAnimation(int trackIndex, string animationName, bool loop) { tracks[trackIndex] = animationName; }
    }

    public class Event
    {
    }

    public class Skeleton
    {
        /// <summary>The tint colour; kept, not drawn.</summary>
        public float R { get; set; } = 1f;
        public float G { get; set; } = 1f;
        public float B { get; set; } = 1f;
        public float A { get; set; } = 1f;

        /// <summary>Null: a blank skeleton has no bones.</summary>
        public Bone FindBone(string boneName) { return null; }
    }

    public class Bone
    {
        public float X { get; set; }
        public float Y { get; set; }
    }
}

public class SkeletonDataAsset : ScriptableObject
{
}

public class SkeletonAnimation : MonoBehaviour
{
    public SkeletonDataAsset skeletonDataAsset;
    public Spine.AnimationState state = new Spine.AnimationState();
    public float timeScale = 1f;
    Spine.Skeleton skeleton = new Spine.Skeleton();

    public Spine.Skeleton Skeleton { get { return skeleton; } }

    /// <summary>The animation on track 0.</summary>
    public string AnimationName
    {
        get { string name; return state.tracks.TryGetValue(0, out name) ? name : null; }
        set { state.SetAnimation(0, value, true); }
    }

    /// <summary>Rebuilds the skeleton and its state from skeletonDataAsset.</summary>
    public void Reset()
    {
        skeleton = new Spine.Skeleton();
        state = new Spine.AnimationState();
    }

    public virtual void Update() { }
}
