// Stand-in for DG.Tweening's shortcut and settings extension methods.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.color.a, alpha =>
            {
                var color = target.color;
                color.a = alpha;
                target.color = color;
            }, endValue, duration, LerpFloat);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(target, () => target.position, value => target.position = value, endValue, duration, LerpVector);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(target, () => target.localPosition, value => target.localPosition = value, endValue, duration, LerpVector);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.localPosition.y, y =>
            {
                var position = target.localPosition;
                position.y = y;
                target.localPosition = position;
            }, endValue, duration, LerpFloat);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return new ValueTweener<Quaternion>(target, () => target.rotation, value => target.rotation = value, Quaternion.Euler(endValue.x, endValue.y, endValue.z), duration, Quaternion.Slerp);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(target, () => target.localScale, value => target.localScale = value, endValue, duration, LerpVector);
        }

        private static float LerpFloat(float from, float to, float t)
        {
            return from + (to - from) * t;
        }

        private static Vector3 LerpVector(Vector3 from, Vector3 to, float t)
        {
            return from + (to - from) * t;
        }
    }

    public static class TweenSettingsExtensions
    {
        // loops -1 restarts forever.
        public static T SetLoops<T>(this T tween, int loops) where T : Tween
        {
            // This stub sets the count at any time and every loop restarts, while DOTween ignores
            // SetLoops once the tween has started and also offers yoyo and incremental loops.
            tween.loops = loops;
            return tween;
        }

        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            // A Sequence stores the ease here but never applies it, while DOTween eases a whole
            // Sequence as one timeline.
            tween.ease = ease;
            return tween;
        }

        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            tween.delay = delay;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }

        // New tweens already play; this starts one that is not running.
        public static T Play<T>(this T tween) where T : Tween
        {
            DOTweenComponent.Play(tween);
            return tween;
        }
    }
}
