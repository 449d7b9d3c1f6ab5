// Stand-in for DOTween (DG.Tweening): a tween changes its target each frame over its duration in
// scaled time, runs OnComplete at the end, stops without completing on Kill(false), and stops when
// its target is destroyed. The engine stand-in updates the tweens once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad
    }

    public class Tween
    {
        internal UnityEngine.Object m_Target;
        internal float m_Duration, m_Elapsed, m_Delay;
        internal Ease m_Ease = Ease.OutQuad;
        internal Action<float> m_Apply;
        internal TweenCallback m_OnComplete;
        internal bool m_Done;

        public void Kill(bool complete = false)
        {
            if (m_Done) return;
            m_Done = true;
            if (!complete) return;
            m_Apply?.Invoke(1);
            m_OnComplete?.Invoke();
        }
    }

    public sealed class Sequence : Tween
    {
        /// <summary>The tween starts when the ones appended before it have ended.</summary>
        public Sequence Append(Tween tween)
        {
            // Unlike DOTween, where a sequence takes over the tweens appended to it, each tween
            // here keeps running on its own and is only delayed by the sequence's length so far,
            // so killing the sequence does not stop it.
            tween.m_Delay += m_Duration;
            m_Duration += tween.m_Duration;
            return this;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> s_Tweens = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence(), null, 0, null);

        internal static T Add<T>(T tween, UnityEngine.Object target, float duration, Action<float> apply) where T : Tween
        {
            tween.m_Target = target;
            tween.m_Duration = duration;
            tween.m_Apply = apply;
            s_Tweens.Add(tween);
            return tween;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (t.m_Done) continue;
                if (!(t.m_Target is null) && !t.m_Target)
                {
                    t.m_Done = true;
                    continue;
                }
                if (t.m_Delay > 0)
                {
                    t.m_Delay -= deltaTime;
                    continue;
                }
                t.m_Elapsed += deltaTime;
                float p = t.m_Duration <= 0 ? 1 : Math.Min(1, t.m_Elapsed / t.m_Duration);
                t.m_Apply?.Invoke(t.m_Ease == Ease.OutQuad ? p * (2 - p) : p);
                if (p < 1) continue;
                t.m_Done = true;
                t.m_OnComplete?.Invoke();
            }
            s_Tweens.RemoveAll(t => t.m_Done);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.m_Ease = ease;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.m_OnComplete = action;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            return DOTween.Add(new Tween(), target, duration, p => target.localScale = start + (endValue - start) * p);
        }

        public static Tween DOScale(this Transform target, float endValue, float duration) => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        /// <summary>Shakes the scale by punch, fading out, and ends at the starting scale.</summary>
        public static Tween DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Vector3 start = target.localScale;
            // The elasticity argument is ignored here, unlike in DOTween; the shake is a sine of
            // vibrato half-waves that fades linearly to zero.
            Tween tween = DOTween.Add(new Tween(), target, duration, p => target.localScale = start + punch * (Mathf.Sin(p * (float)Math.PI * vibrato) * (1 - p)));
            return tween.SetEase(Ease.Linear);
        }

        public static Tween DOFade(this Image target, float endValue, float duration)
        {
            float start = target.color.a;
            return DOTween.Add(new Tween(), target, duration, p =>
            {
                Color c = target.color;
                c.a = start + (endValue - start) * p;
                target.color = c;
            });
        }
    }
}
