// Stand-in for DG.Tweening: tweens, sequences and the hidden component that advances them every frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        OutQuad,
        InQuart,
        InOutQuad
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            var sequence = new Sequence();
            DOTweenComponent.Play(sequence);
            return sequence;
        }
    }

    public abstract class Tween
    {
        internal float delay, waited;
        internal int loops = 1, loopsDone;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool complete;

        internal virtual bool TargetDestroyed
        {
            get { return false; }
        }

        // Moves the tween on by dt seconds and leaves in dt the time it did not use; true once it has finished.
        internal bool Advance(ref float dt)
        {
            if (waited < delay)
            {
                waited += dt;
                if (waited < delay)
                {
                    dt = 0;
                    return false;
                }
                dt = waited - delay;
            }
            while (RunLoop(ref dt))
            {
                if (loops >= 0 && ++loopsDone >= loops)
                {
                    complete = true;
                    if (onComplete != null)
                    {
                        onComplete();
                    }
                    return true;
                }
                Rewind();
            }
            return false;
        }

        internal void Restart()
        {
            waited = 0;
            loopsDone = 0;
            complete = false;
            Rewind();
        }

        // Plays one loop on by dt; true when the loop has ended.
        internal abstract bool RunLoop(ref float dt);

        internal abstract void Rewind();
    }

    public abstract class Tweener : Tween
    {
        internal Component target;
        internal float duration, position;
        internal bool started;

        internal override bool TargetDestroyed
        {
            get { return target == null; }
        }

        internal override bool RunLoop(ref float dt)
        {
            if (!started)
            {
                started = true;
                Begin();
            }
            position += dt;
            // The small margin keeps float sums of frame times from ending a frame late.
            if (position < duration - 0.0001f)
            {
                dt = 0;
                Apply(Evaluate(position / duration));
                return false;
            }
            dt = Mathf.Max(0, position - duration);
            position = duration;
            Apply(1);
            return true;
        }

        internal override void Rewind()
        {
            position = 0;
        }

        private float Evaluate(float t)
        {
            switch (ease)
            {
                case Ease.InQuart:
                    return t * t * t * t;
                case Ease.InOutQuad:
                    return t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2;
                default:
                    return 1 - (1 - t) * (1 - t);
            }
        }

        internal abstract void Begin();

        internal abstract void Apply(float t);
    }

    // A tweener of one value read and written through delegates; it starts from the value it reads when it first runs.
    internal sealed class ValueTweener<T> : Tweener
    {
        private Func<T> getter;
        private Action<T> setter;
        private Func<T, T, float, T> lerp;
        private T startValue, endValue;

        internal ValueTweener(Component target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            DOTweenComponent.Play(this);
        }

        internal override void Begin()
        {
            startValue = getter();
        }

        internal override void Apply(float t)
        {
            setter(t >= 1 ? endValue : lerp(startValue, endValue, t));
        }
    }

    public sealed class Sequence : Tween
    {
        private List<Tween> tweens = new List<Tween>();
        private int index;

        // An appended tween plays inside the sequence, after the ones before it, not on its own.
        public Sequence Append(Tween tween)
        {
            DOTweenComponent.Tweens.Remove(tween);
            tweens.Add(tween);
            return this;
        }

        internal override bool RunLoop(ref float dt)
        {
            while (index < tweens.Count)
            {
                if (!tweens[index].TargetDestroyed && !tweens[index].Advance(ref dt))
                {
                    return false;
                }
                index++;
            }
            return true;
        }

        internal override void Rewind()
        {
            index = 0;
            foreach (var tween in tweens)
            {
                tween.Restart();
            }
        }
    }

    // The hidden "[DOTween]" object; when it has been destroyed the next tween makes a new one and drops the old tweens.
    internal class DOTweenComponent : MonoBehaviour
    {
        internal static List<Tween> Tweens = new List<Tween>();
        private static DOTweenComponent instance;

        internal static void Play(Tween tween)
        {
            if (instance == null)
            {
                Tweens.Clear();
                instance = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            if (!tween.complete && !Tweens.Contains(tween))
            {
                Tweens.Add(tween);
            }
        }

        private void Update()
        {
            // Tweens started by callbacks during this pass first run next frame.
            foreach (var tween in Tweens.ToArray())
            {
                float dt = Time.deltaTime;
                if (tween.TargetDestroyed || tween.Advance(ref dt))
                {
                    Tweens.Remove(tween);
                }
            }
        }
    }

    public class DOTweenAnimation : MonoBehaviour
    {
    }
}
