// Stand-in for DOTween: tweens eased over the stand-in engine's frame time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        OutQuad,
        Linear,
        InCubic,
        OutCubic,
        InOutBounce
    }

    public class Tween
    {
        internal object Target;
        internal float Duration, Elapsed;
        internal Ease Ease;
        internal Action<float> Apply;
        Action _onComplete;
        int _loops = 1;

        internal Tween(object target, float duration, Action<float> apply)
        {
            Target = target;
            Duration = duration;
            Apply = apply;
            DOTween.Running.Add(this);
        }

        public Tween SetEase(Ease ease)
        {
            Ease = ease;
            return this;
        }

        public Tween SetLoops(int loops)
        {
            _loops = loops;
            return this;
        }

        public Tween OnComplete(Action action)
        {
            _onComplete = action;
            return this;
        }

        public Tween Play() => this;

        internal void Goto(float time)
        {
            Elapsed = time;
            Apply(Evaluate(Duration > 0 ? Mathf.Clamp01(time / Duration) : 1));
        }

        internal bool Advance(float deltaTime)
        {
            Goto(Elapsed + deltaTime);
            if (Elapsed < Duration)
                return true;
            Elapsed = 0;
            if (_loops < 0 || --_loops > 0)
                return true;
            _onComplete?.Invoke();
            return false;
        }

        float Evaluate(float t) => Ease switch
        {
            Ease.Linear => t,
            Ease.InCubic => t * t * t,
            Ease.OutCubic => 1 - (1 - t) * (1 - t) * (1 - t),
            Ease.InOutBounce => t < 0.5f ? (1 - Bounce(1 - 2 * t)) / 2 : (1 + Bounce(2 * t - 1)) / 2,
            _ => t * (2 - t)
        };

        static float Bounce(float t)
        {
            if (t < 1 / 2.75f)
                return 7.5625f * t * t;
            if (t < 2 / 2.75f)
                return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
            if (t < 2.5f / 2.75f)
                return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
            return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
        }
    }

    // Plays its tweens one after another, and takes the target of the first.
    public class Sequence : Tween
    {
        readonly List<(float Start, Tween Tween)> _items = new List<(float, Tween)>();

        internal Sequence() : base(null, 0, null)
        {
            Ease = Ease.Linear;
            Apply = t => _items.ForEach(i => i.Tween.Goto(t * Duration - i.Start));
        }

        public Sequence Append(Tween tween)
        {
            DOTween.Running.Remove(tween);
            Target ??= tween.Target;
            _items.Add((Duration, tween));
            Duration += tween.Duration;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            Duration += interval;
            return this;
        }
    }

    public static class DOTween
    {
        internal static List<Tween> Running = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        public static void Kill(object target) => Running.RemoveAll(t => t.Target == target);

        internal static void Update(float deltaTime)
        {
            foreach (var tween in Running.ToList())
            {
                if (Running.Contains(tween) && (tween.Target is UnityEngine.Object o && o == null || !tween.Advance(deltaTime)))
                    Running.Remove(tween);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DORotate(this Transform transform, Vector3 endValue, float duration)
        {
            var start = transform.eulerAngles;
            return new Tween(transform, duration, t => transform.eulerAngles = Vector3.Lerp(start, endValue, t));
        }

        public static Tween DOScale(this Transform transform, Vector3 endValue, float duration)
        {
            var start = transform.localScale;
            return new Tween(transform, duration, t => transform.localScale = Vector3.Lerp(start, endValue, t));
        }

        // Shakes the scale vibrato times, dying out to the scale it started from.
        public static Tween DOPunchScale(this Transform transform, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            var start = transform.localScale;
            return new Tween(transform, duration, t => transform.localScale = start + punch * ((float)Math.Sin(t * vibrato * Math.PI) * (1 - t)));
        }

        public static Tween DOFade(this SpriteRenderer renderer, float endValue, float duration)
        {
            var start = renderer.color.a;
            return new Tween(renderer, duration, t => renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, Mathf.Lerp(start, endValue, t)));
        }

        public static Tween DOFade(this AudioSource source, float endValue, float duration)
        {
            var start = source.volume;
            return new Tween(source, duration, t => source.volume = Mathf.Lerp(start, endValue, t));
        }
    }
}
