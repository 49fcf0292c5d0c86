// Stand-in for DOTween (DG.Tweening): sequences with Append, AppendInterval, AppendCallback,
// SetLoops and SetLink, DOLocalMove, DOBlendableLocalMoveBy and DOFade on Image and Text. Tweens
// run over the frames in the order they were made and call back in order; a tween whose target
// or linked GameObject is destroyed is killed. Every ease runs linearly here.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only Linear is defined here, while DOTween's Ease enum holds many more curves.
    /// </summary>
    public enum Ease
    {
        Linear = 1,
    }

    public abstract class Tween
    {
        internal float m_Duration;
        internal float m_Position;
        internal int m_Loops = 1;
        internal int m_CompletedLoops;
        internal bool m_Started;
        internal bool m_Nested;
        internal UnityEngine.Object m_Target;

        internal bool TargetGone => !ReferenceEquals(m_Target, null) && m_Target == null;

        internal virtual void Begin() { }

        internal abstract void Goto(float position);

        internal virtual void Rewind()
        {
            m_Started = false;
            m_Position = 0f;
        }

        /// <summary>Moves the tween on by dt; true once all its loops are done.</summary>
        internal bool Advance(float dt)
        {
            if (!m_Started)
            {
                m_Started = true;
                Begin();
            }
            float pos = m_Position + dt;
            while (true)
            {
                if (pos < m_Duration)
                {
                    Goto(pos);
                    m_Position = pos;
                    return false;
                }
                Goto(m_Duration);
                m_CompletedLoops++;
                if (m_Loops != -1 && m_CompletedLoops >= m_Loops)
                {
                    m_Position = m_Duration;
                    return true;
                }
                pos -= m_Duration;
                Rewind();
                m_Started = true;
                // Begin runs again at each new loop, so DOLocalMove and DOFade take their start
                // from where the last loop ended. A looped move or fade therefore stays at its end
                // value. DOTween keeps the first start values and, with its default restart loops,
                // jumps back to them.
                Begin();
                if (m_Duration <= 0f) return false;
            }
        }
    }

    public sealed class Tweener : Tween
    {
        internal Action m_Begin;
        internal Action<float> m_Apply;

        internal override void Begin() => m_Begin?.Invoke();

        internal override void Goto(float position)
        {
            if (TargetGone) return;
            m_Apply(m_Duration <= 0f ? 1f : position / m_Duration);
        }
    }

    public sealed class Sequence : Tween
    {
        class Item
        {
            internal float Start;
            internal Tween Tween;
            internal TweenCallback Callback;
            internal bool Done;
        }

        readonly List<Item> m_Items = new List<Item>();

        public Sequence Append(Tween t)
        {
            t.m_Nested = true;
            m_Items.Add(new Item { Start = m_Duration, Tween = t });
            // Only one pass of the appended tween is counted and played, because its loops are not
            // used here. DOTween counts a nested tween's finite loops in the sequence's duration
            // and plays them.
            m_Duration += t.m_Duration;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            m_Duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            m_Items.Add(new Item { Start = m_Duration, Callback = callback });
            return this;
        }

        internal override void Goto(float position)
        {
            foreach (Item item in m_Items)
            {
                if (item.Done || item.Start > position) continue;
                if (item.Callback != null)
                {
                    item.Done = true;
                    try { item.Callback(); }
                    catch (Exception e) { UnityEngine.Debug.LogException(e); }
                    continue;
                }
                if (!item.Tween.m_Started)
                {
                    item.Tween.m_Started = true;
                    item.Tween.Begin();
                }
                float local = Math.Min(position - item.Start, item.Tween.m_Duration);
                item.Tween.Goto(local);
                item.Done = local >= item.Tween.m_Duration;
            }
        }

        internal override void Rewind()
        {
            base.Rewind();
            foreach (Item item in m_Items)
            {
                item.Done = false;
                item.Tween?.Rewind();
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();

        public static Sequence Sequence()
        {
            var s = new Sequence();
            s_Tweens.Add(s);
            return s;
        }

        internal static Tweener To(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            var t = new Tweener { m_Target = target, m_Duration = duration, m_Begin = begin, m_Apply = apply };
            s_Tweens.Add(t);
            return t;
        }

        internal static void Update(float dt)
        {
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (t.m_Nested || t.TargetGone || t.Advance(dt))
                    s_Tweens.Remove(t);
            }
        }

        internal static void Clear()
        {
            s_Tweens.Clear();
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>-1 loops for ever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.m_Loops = loops;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t;
        }

        /// <summary>Kills the tween once the GameObject is destroyed.</summary>
        public static T SetLink<T>(this T t, GameObject gameObject) where T : Tween
        {
            t.m_Target = gameObject;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.To(target, duration, () => from = target.localPosition, t => target.localPosition = from + (endValue - from) * t);
        }

        /// <summary>Adds its own share of the move each frame, so it blends with other moves.</summary>
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            float done = 0f;
            return DOTween.To(target, duration, () => done = 0f, t =>
            {
                target.localPosition += byValue * (t - done);
                done = t;
            });
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.To(target, duration, () => from = target.color.a, t => target.color = WithAlpha(target.color, from + (endValue - from) * t));
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            float from = 0f;
            return DOTween.To(target, duration, () => from = target.color.a, t => target.color = WithAlpha(target.color, from + (endValue - from) * t));
        }

        static Color WithAlpha(Color c, float a)
        {
            c.a = a;
            return c;
        }
    }
}
