// Stand-in for Spine.Unity's skeleton components and skeleton data asset.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        // Not serialized, so a copy made by Instantiate gets a skeleton of its own.
        [NonSerialized]
        private Skeleton skeletonInstance;

        public Skeleton skeleton
        {
            get { return skeletonInstance ?? (skeletonInstance = new Skeleton()); }
        }
    }

    public class SkeletonAnimator : SkeletonRenderer
    {
    }

    public class SkeletonGraphic : MaskableGraphic
    {
        [NonSerialized]
        private Skeleton skeleton;
        [NonSerialized]
        private AnimationState animationState;

        public Skeleton Skeleton
        {
            get { return skeleton ?? (skeleton = new Skeleton()); }
        }

        public AnimationState AnimationState
        {
            get { return animationState ?? (animationState = new AnimationState()); }
        }
    }

    public class SkeletonDataAsset : ScriptableObject
    {
    }
}
