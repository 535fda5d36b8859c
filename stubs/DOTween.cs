// Stand-in for DOTween (DG.Tweening): a small working tween engine. Tweens start on their first
// update (taking their start values then), run on scaled time or, with SetUpdate(true), on unscaled
// time, follow their ease (OutQuad by default) and end when their target is destroyed. A hidden
// "[DOTween]" object, kept across scenes, updates them every frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad, OutBack, OutBounce }

    public class Tween
    {
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, complete;
        internal Object target;
        internal Func<Action<float>> begin;
        Action<float> _apply;

        internal bool TargetGone => !ReferenceEquals(target, null) && target == null;

        public Tween SetEase(Ease ease) { this.ease = ease; return this; }
        public Tween SetUpdate(bool isIndependentUpdate) { unscaled = isIndependentUpdate; return this; }

        /// <summary>Moves the tween to its own time t.</summary>
        internal virtual void Goto(float t)
        {
            _apply ??= begin();
            var k = duration <= 0 ? 1 : Mathf.Clamp(t / duration, 0, 1);
            _apply(Evaluate(ease, k));
            complete = k >= 1;
        }

        static float Evaluate(Ease ease, float k)
        {
            switch (ease)
            {
                case Ease.Linear: return k;
                case Ease.OutBack:
                    const float s = 1.70158f;
                    k -= 1;
                    return k * k * ((s + 1) * k + s) + 1;
                case Ease.OutBounce:
                    const float n = 7.5625f, d = 2.75f;
                    if (k < 1 / d) return n * k * k;
                    if (k < 2 / d) { k -= 1.5f / d; return n * k * k + 0.75f; }
                    if (k < 2.5f / d) { k -= 2.25f / d; return n * k * k + 0.9375f; }
                    k -= 2.625f / d;
                    return n * k * k + 0.984375f;
                default: return 1 - (1 - k) * (1 - k);
            }
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float start, Tween tween)> _items = new List<(float, Tween)>();
        float _lastStart;

        public Sequence Append(Tween t)
        {
            _lastStart = duration;
            return Join(t);
        }

        public Sequence Join(Tween t)
        {
            DOTween.active.Remove(t);
            _items.Add((_lastStart, t));
            duration = Math.Max(duration, _lastStart + t.duration);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        /// <summary>
        /// Each child steps at its own offset with its own ease, but the Sequence's own ease is
        /// never applied. SetEase on a Sequence therefore does nothing in this stub, unlike
        /// DOTween, which eases the whole timeline.
        /// </summary>
        internal override void Goto(float t)
        {
            foreach (var (start, tween) in _items)
                if (t >= start && !tween.complete && !tween.TargetGone) tween.Goto(t - start);
            complete = t >= duration;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        static DOTweenComponent _runner;

        internal static T Add<T>(T tween) where T : Tween
        {
            if (_runner == null)
            {
                _runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
                Object.DontDestroyOnLoad(_runner);
            }
            active.Add(tween);
            return tween;
        }

        public static Sequence Sequence() => Add(new Sequence());

        internal static void Update()
        {
            foreach (var t in active.ToArray())
            {
                if (!t.TargetGone)
                {
                    t.elapsed += t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                    t.Goto(t.elapsed);
                }
                if (t.TargetGone || t.complete) active.Remove(t);
            }
        }
    }

    class DOTweenComponent : MonoBehaviour
    {
        void Update() => DOTween.Update();
        void OnDestroy() => DOTween.active.Clear();
    }

    public static class ShortcutExtensions
    {
        static Tween To(Object target, float duration, Func<Action<float>> begin) =>
            DOTween.Add(new Tween { target = target, duration = duration, begin = begin });

        static Color Lerp(Color a, Color b, float k) =>
            new Color(a.r + (b.r - a.r) * k, a.g + (b.g - a.g) * k, a.b + (b.b - a.b) * k, a.a + (b.a - a.a) * k);

        public static Tween DOAnchorPosY(this RectTransform target, float endValue, float duration) => To(target, duration, () =>
        {
            var from = target.anchoredPosition;
            return k => target.anchoredPosition = new Vector2(from.x, from.y + (endValue - from.y) * k);
        });

        public static Tween DOAnchorPos(this RectTransform target, Vector2 endValue, float duration) => To(target, duration, () =>
        {
            var from = target.anchoredPosition;
            return k => target.anchoredPosition = from + (endValue - from) * k;
        });

        public static Tween DOAnchorPosX(this RectTransform target, float endValue, float duration) => To(target, duration, () =>
        {
            var from = target.anchoredPosition;
            return k => target.anchoredPosition = new Vector2(from.x + (endValue - from.x) * k, from.y);
        });

        /// <summary>Shakes around the start position, less and less, and ends back on it.</summary>
        public static Tween DOShakeAnchorPos(this RectTransform target, float duration, Vector2 strength) => To(target, duration, () =>
        {
            var from = target.anchoredPosition;
            // This draws a new random offset every frame and shrinks it linearly to zero, unlike
            // DOTween, which moves between a fixed number of shake points set by its vibrato.
            return k => target.anchoredPosition = from + new Vector2(
                Random.Range(-1f, 1f) * strength.x, Random.Range(-1f, 1f) * strength.y) * (1 - k);
        }).SetEase(Ease.Linear);

        public static Tween DOColor(this Text target, Color endValue, float duration) => To(target, duration, () =>
        {
            var from = target.color;
            return k => target.color = Lerp(from, endValue, k);
        });

        public static Tween DOFade(this Image target, float endValue, float duration) => To(target, duration, () =>
        {
            var from = target.color;
            return k => target.color = Lerp(from, new Color(from.r, from.g, from.b, endValue), k);
        });
    }
}
