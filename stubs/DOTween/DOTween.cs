// Stands in for DOTween (namespace DG.Tweening): tweens, sequences, loops and eases, run each engine frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        InOutQuint,
        InOutBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum RotateMode
    {
        Fast = 0,
        LocalAxisAdd = 3
    }

    /// <summary>
    /// The tween manager: every playing top-level tween advances by Time.deltaTime when the engine
    /// raises AfterUpdate; a reset of the engine kills them all.
    /// </summary>
    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();

        static DOTween()
        {
            EngineHost.AfterUpdate += Update;
            EngineHost.Resetting += KillAll;
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            active.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            active.Remove(tween);
        }

        static void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in active.ToArray())
            {
                if (t.killed)
                {
                    continue;
                }
                try
                {
                    // A destroyed target (Unity null) stops the tween, as does a failing setter.
                    t.killed = !t.TargetsAlive() || t.Step(dt);
                }
                catch (Exception e)
                {
                    t.killed = true;
                    Debug.LogException(e);
                }
            }
            active.RemoveAll(t => t.killed);
        }

        static void KillAll()
        {
            foreach (Tween t in active)
            {
                t.killed = true;
            }
            active.Clear();
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InOutQuint:
                    return t < 0.5f ? 16f * t * t * t * t * t : 1f - (float)Math.Pow(-2f * t + 2f, 5) / 2f;
                case Ease.InOutBack:
                    const float s = 1.70158f * 1.525f;
                    return t < 0.5f
                        ? (2f * t) * (2f * t) * ((s + 1f) * 2f * t - s) / 2f
                        : ((2f * t - 2f) * (2f * t - 2f) * ((s + 1f) * (2f * t - 2f) + s) + 2f) / 2f;
                default:
                    return -t * (t - 2f);
            }
        }
    }

    /// <summary>
    /// A tween's timeline: one loop lasts Duration; Step moves it on, loop by loop, and ApplyAt sets
    /// the animated values for a position inside one loop (moving there from prev).
    /// </summary>
    public abstract class Tween
    {
        internal Ease ease;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool killed;
        int completedLoops;
        float position;

        internal abstract float Duration { get; }
        internal abstract void ApplyAt(float pos, float prev);
        internal abstract bool TargetsAlive();

        float Mapped(float pos)
        {
            return loopType == LoopType.Yoyo && completedLoops % 2 == 1 ? Duration - pos : pos;
        }

        /// <summary>Advances by dt; true once the last loop has ended.</summary>
        internal bool Step(float dt)
        {
            float remaining = dt;
            while (true)
            {
                float left = Duration - position;
                if (remaining < left)
                {
                    ApplyAt(Mapped(position + remaining), Mapped(position));
                    position += remaining;
                    return false;
                }
                ApplyAt(Mapped(Duration), Mapped(position));
                remaining -= left;
                completedLoops++;
                position = 0f;
                if (loops >= 0 && completedLoops >= loops)
                {
                    return true;
                }
                if (loopType == LoopType.Restart)
                {
                    ApplyAt(0f, Duration);
                }
                if (Duration <= 0f)
                {
                    return false;
                }
            }
        }

        /// <summary>Stops the tween; with complete it first jumps to the end (of the current loop when endless).</summary>
        public void Kill(bool complete = false)
        {
            if (killed)
            {
                return;
            }
            if (complete && TargetsAlive())
            {
                ApplyAt(Mapped(Duration), Mapped(position));
            }
            killed = true;
            DOTween.Remove(this);
        }
    }

    /// <summary>
    /// Animates one value: on its first update it reads the start value (startup returns the setter
    /// for an eased fraction 0..1 of the way to the end value).
    /// </summary>
    public sealed class Tweener : Tween
    {
        readonly Object target;
        readonly float duration;
        readonly Func<Action<float>> startup;
        Action<float> apply;

        internal Tweener(Object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = Math.Max(0f, duration);
            this.startup = startup;
            ease = Ease.OutQuad;
        }

        internal override float Duration
        {
            get { return duration; }
        }

        internal override bool TargetsAlive()
        {
            return target != null;
        }

        internal override void ApplyAt(float pos, float prev)
        {
            if (apply == null)
            {
                apply = startup();
            }
            apply(DOTween.Evaluate(ease, duration > 0f ? Mathf.Clamp01(pos / duration) : 1f));
        }
    }

    /// <summary>Tweens laid end to end; the sequence plays them as one timeline.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<Tween> children = new List<Tween>();
        readonly List<float> starts = new List<float>();
        float duration;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal override float Duration
        {
            get { return duration; }
        }

        public Sequence Append(Tween tween)
        {
            DOTween.Remove(tween);
            children.Add(tween);
            starts.Add(duration);
            duration += tween.Duration;
            return this;
        }

        internal override bool TargetsAlive()
        {
            return children.TrueForAll(c => c.TargetsAlive());
        }

        /// <summary>
        /// Moves each child whose span lies between prev and pos: forwards in order, backwards
        /// (a rewind or a yoyo) in reverse order, so the first child's start value wins at 0.
        /// </summary>
        internal override void ApplyAt(float pos, float prev)
        {
            if (duration > 0f)
            {
                pos = duration * DOTween.Evaluate(ease, pos / duration);
                prev = duration * DOTween.Evaluate(ease, prev / duration);
            }
            bool forward = pos >= prev;
            for (int k = 0; k < children.Count; k++)
            {
                int i = forward ? k : children.Count - 1 - k;
                float start = starts[i];
                float end = start + children[i].Duration;
                float lo = Math.Min(pos, prev);
                float hi = Math.Max(pos, prev);
                if (start <= hi && end >= lo)
                {
                    children[i].ApplyAt(Mathf.Clamp(pos - start, 0f, children[i].Duration),
                        Mathf.Clamp(prev - start, 0f, children[i].Duration));
                }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        /// <summary>Plays the timeline loops times; -1 loops for ever.</summary>
        public static T SetLoops<T>(this T tween, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            tween.loops = loops == 0 ? 1 : loops;
            tween.loopType = loopType;
            return tween;
        }
    }
}
