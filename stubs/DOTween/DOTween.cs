// Small working replacement for DOTween (DG.Tweening; the tween library is not served by a registry):
// tweens advance each frame by scaled time; DOTween.To for float and Vector2, OnComplete, the shortcut
// tweens the game calls, and sequences with Append, Insert, loops, Restart, Rewind and Kill.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal float Elapsed;
        internal bool Playing = true;
        internal bool AutoKill = true;
        internal bool Started;
        internal int Loops = 1;
        internal LoopType LoopType;
        internal TweenCallback Completed;

        internal abstract float Duration { get; }

        // Applies the tween at progress t (0..1) of one loop.
        internal abstract void Apply(float t);

        internal virtual void Begin() { }

        // Returns true when the tween has finished.
        internal bool Advance(float deltaTime)
        {
            if (!Playing) return false;
            if (!Started) { Started = true; Begin(); }
            if (deltaTime <= 0 && Duration > 0) return false;
            Elapsed += deltaTime;
            var loop = Duration <= 0 ? int.MaxValue : (int) (Elapsed / Duration);
            if (Loops >= 0 && loop >= Loops)
            {
                Apply(LoopType == LoopType.Yoyo && Loops % 2 == 0 ? 0 : 1);
                Playing = false;
                Completed?.Invoke();
                return true;
            }
            var t = (Elapsed - loop * Duration) / Duration;
            Apply(LoopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - t : t);
            return false;
        }

        public void Restart(bool includeDelay = true)
        {
            Elapsed = 0;
            Playing = true;
            DOTween.Play(this);
        }

        // Goes back to the start of the first loop and pauses there.
        public void Rewind()
        {
            Elapsed = 0;
            Playing = false;
            if (Started) Apply(0);
        }

        /// <summary>
        /// A killed tween can be played again here by Restart, which adds it back; in DOTween a
        /// killed tween is gone for good.
        /// </summary>
        public void Kill() => DOTween.Remove(this);
    }

    public class Tweener : Tween
    {
        private readonly float _duration;
        private readonly Action _begin;
        private readonly Action<float> _apply;

        internal Tweener(float duration, Action begin, Action<float> apply)
        {
            _duration = duration;
            _begin = begin;
            _apply = apply;
        }

        internal override float Duration => _duration;
        internal override void Begin() => _begin?.Invoke();
        internal override void Apply(float t) => _apply(t);
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(float start, Tween tween)> _items = new List<(float, Tween)>();

        internal override float Duration => _items.Count == 0 ? 0 : _items.Max(i => i.start + i.tween.Duration);

        public Sequence Append(Tween tween) => Insert(Duration, tween);

        public Sequence Insert(float atPosition, Tween tween)
        {
            DOTween.Remove(tween);
            _items.Add((atPosition, tween));
            return this;
        }

        internal override void Begin()
        {
            foreach (var item in _items) item.tween.Begin();
        }

        internal override void Apply(float t)
        {
            var time = t * Duration;
            foreach (var (start, tween) in _items)
                tween.Apply(tween.Duration <= 0 ? 1 : Mathf.Clamp((time - start) / tween.Duration, 0, 1));
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> Active = new List<Tween>();

        private static float Ease(float t) => -t * (t - 2);

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            var start = 0f;
            return Play(new Tweener(duration, () => start = getter(), t => setter(start + (endValue - start) * Ease(t))));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            var start = Vector2.zero;
            return Play(new Tweener(duration, () => start = getter(), t => setter(start + (endValue - start) * Ease(t))));
        }

        internal static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            var start = Color.white;
            return Play(new Tweener(duration, () => start = getter(), t => setter(Color.Lerp(start, endValue, Ease(t)))));
        }

        public static Sequence Sequence() => Play(new Sequence());

        internal static T Play<T>(T tween) where T : Tween
        {
            if (!Active.Contains(tween)) Active.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween) => Active.Remove(tween);

        // Called by the engine's frame loop with the frame's scaled time.
        public static void Tick(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var tween in Active.ToList())
            {
                try
                {
                    if (tween.Advance(deltaTime) && tween.AutoKill) Active.Remove(tween);
                }
                catch (Exception e)
                {
                    Active.Remove(tween);
                    Debug.LogException(e);
                }
            }
        }

        public static void Clear() => Active.Clear();
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.Completed = action;
            return tween;
        }

        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween
        {
            tween.Loops = loops;
            tween.LoopType = loopType;
            return tween;
        }

        public static T SetAutoKill<T>(this T tween, bool autoKill) where T : Tween
        {
            tween.AutoKill = autoKill;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var start = Vector3.zero;
            // Scale moves linearly in this stub, while DOTween eases shortcut tweens with its
            // default OutQuad, as DOTween.To does here.
            return DOTween.Play(new Tweener(duration, () => start = target.localScale, t => target.localScale = start + (endValue - start) * t));
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            var start = Vector3.zero;
            // elasticity is ignored in this stub; in DOTween it sets how far the punch swings back
            // past the start scale.
            return DOTween.Play(new Tweener(duration, () => start = target.localScale,
                t => target.localScale = start + punch * (Mathf.Sin(t * vibrato * Mathf.PI) * (1 - t))));
        }

        public static Tweener DOShakePosition(this Camera target, float duration, Vector3 strength)
        {
            var start = Vector3.zero;
            return DOTween.Play(new Tweener(duration, () => start = target.transform.localPosition, t =>
                target.transform.localPosition = t >= 1 ? start
                    : start + Vector3.Scale(strength, new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f))) * (1 - t)));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration);

        public static Tweener DOColor(this Image target, Color endValue, float duration) =>
            DOTween.To(() => target.color, x => target.color = x, endValue, duration);

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration) =>
            DOTween.To(() => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration);
    }
}
