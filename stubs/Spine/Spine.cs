// Stand-in for the Spine runtime: a skeleton's skin and colour and the animation set on each track.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Skeleton
    {
        public string Skin;
        public Color Color = Color.white;

        public void SetSkin(string skinName)
        {
            Skin = skinName;
        }

        public void SetColor(Color color)
        {
            Color = color;
        }
    }

    public class TrackEntry
    {
        public string Animation;
        public bool Loop;
    }

    public class AnimationState
    {
        public Dictionary<int, TrackEntry> Tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { Animation = animationName, Loop = loop };
            Tracks[trackIndex] = entry;
            return entry;
        }
    }
}
