// Stand-in for the DOTween animation library (DG.Tweening): tweens and sequences advanced each
// frame by a hidden driver object, on scaled time or, with SetUpdate(true), unscaled time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// This stub models only the Linear, OutQuad and InOutCubic curves, and Unset plays as linear.
    /// DOTween's Ease has many more curves, such as InSine and OutBounce.
    /// </summary>
    public enum Ease
    {
        Unset,
        Linear,
        OutQuad,
        InOutCubic,
    }

    public static class DOTween
    {
        internal static readonly List<Tween> playing = new List<Tween>();
        private static GameObject driver;

        internal static void Add(Tween tween)
        {
            if (!driver)
            {
                driver = new GameObject("[DOTween]");
                driver.AddComponent<Driver>();
                playing.Clear();
            }
            playing.Add(tween);
        }

        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            Add(sequence);
            return sequence;
        }

        public static int TotalPlayingTweens()
        {
            return playing.Count;
        }

        private class Driver : MonoBehaviour
        {
            private void Update()
            {
                foreach (Tween tween in playing.ToList())
                {
                    if (!tween.killed)
                    {
                        tween.Advance(tween.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
                    }
                }
            }
        }
    }

    public abstract class Tween
    {
        internal float duration;
        internal float position;
        internal int loops = 1;
        internal int completedLoops;
        internal bool unscaled;
        internal bool autoKill = true;
        internal bool killed;
        internal bool complete;
        internal Ease ease = Ease.OutQuad;

        internal void Advance(float delta)
        {
            if (complete)
            {
                return;
            }
            position += delta;
            while (position >= duration)
            {
                completedLoops++;
                if (duration <= 0 || (loops >= 0 && completedLoops >= loops))
                {
                    Apply(duration);
                    complete = true;
                    if (autoKill)
                    {
                        this.Kill();
                    }
                    return;
                }
                Apply(duration);
                position -= duration;
                Restart();
            }
            Apply(position);
        }

        internal void Apply(float time)
        {
            float t = duration <= 0 ? 1 : time / duration;
            switch (ease)
            {
                case Ease.OutQuad:
                    t = t * (2 - t);
                    break;
                case Ease.InOutCubic:
                    t = t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
                    break;
            }
            Goto(t * duration);
        }

        /// <summary>
        /// Puts the tween in its state at this (eased) time.
        /// </summary>
        internal abstract void Goto(float time);

        internal virtual void Restart()
        {
        }
    }

    public class Tweener : Tween
    {
        private readonly Func<Action<float>> begin;
        private Action<float> lerp;

        /// <summary>
        /// begin reads the start value when the tween first plays and gives the setter for a
        /// progress from 0 to 1.
        /// </summary>
        internal Tweener(float duration, Func<Action<float>> begin)
        {
            this.duration = duration;
            this.begin = begin;
            DOTween.Add(this);
        }

        internal bool Started
        {
            get { return lerp != null; }
        }

        internal override void Goto(float time)
        {
            if (lerp == null)
            {
                lerp = begin();
            }
            lerp(duration <= 0 ? 1 : time / duration);
        }
    }

    public class Sequence : Tween
    {
        private readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        private float last = -1;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween tween)
        {
            return Insert(duration, tween);
        }

        public Sequence Insert(float atPosition, Tween tween)
        {
            DOTween.playing.Remove(tween);
            items.Add((atPosition, tween, null));
            duration = Math.Max(duration, atPosition + tween.duration * Math.Max(tween.loops, 1));
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add((duration, null, callback));
            return this;
        }

        internal override void Goto(float time)
        {
            foreach (var item in items.ToList())
            {
                if (item.callback != null && item.at > last && item.at <= time)
                {
                    item.callback();
                }
                else if (item.tween != null && time >= item.at)
                {
                    item.tween.Apply(Math.Min(time - item.at, item.tween.duration));
                }
            }
            last = time;
        }

        internal override void Restart()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (items[i].tween is Tweener tweener && tweener.Started)
                {
                    tweener.Goto(0);
                }
            }
            last = -1;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>
        /// Loops here always restart from the beginning, and no LoopType is taken. DOTween also has
        /// a SetLoops overload with a LoopType, which can make loops yoyo.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed)
            {
                return;
            }
            if (complete)
            {
                t.Apply(t.duration);
            }
            t.killed = true;
            DOTween.playing.Remove(t);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(duration, () =>
            {
                Vector3 from = target.localScale;
                return p => target.localScale = Vector3.Lerp(from, endValue, p);
            });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(duration, () =>
            {
                Vector3 from = target.localEulerAngles;
                return p => target.localEulerAngles = Vector3.Lerp(from, endValue, p);
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return new Tweener(duration, () =>
            {
                float from = target.localPosition.x;
                return p => target.localPosition.x = from + (endValue - from) * p;
            });
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return new Tweener(duration, () =>
            {
                float from = target.color.a;
                return p => target.color.a = from + (endValue - from) * p;
            });
        }
    }
}
