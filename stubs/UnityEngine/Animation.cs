// Stands in for Unity's engine: legacy Animation, AnimationState and AnimationClip (time advancing, no sampling).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public sealed class AnimationClip : Object
    {
        [SerializeField] float m_Length;

        public bool legacy { get; set; }
        public WrapMode wrapMode { get; set; }

        // The clip lasts until the last key of its curves.
        public float length => m_Length;

        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            if (curve != null && curve.length > 0)
            {
                m_Length = Math.Max(m_Length, curve[curve.length - 1].time);
            }
        }
    }

    public sealed class AnimationState
    {
        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
        }

        public AnimationClip clip { get; }
        public string name { get; }
        public bool enabled { get; set; }
        public float time { get; set; }
        public float length => clip.length;

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        internal static readonly List<Animation> s_Playing = new List<Animation>();

        AnimationClip m_Clip;
        List<AnimationClip> m_Clips = new List<AnimationClip>();
        List<string> m_Names = new List<string>();
        [NonSerialized] List<AnimationState> m_States;

        // The default clip; it is also one of the states, under its own name.
        public AnimationClip clip
        {
            get { return m_Clip; }
            set
            {
                m_Clip = value;
                if (value != null && !m_Clips.Contains(value))
                {
                    AddClip(value, value.name);
                }
            }
        }

        /// <summary>
        /// A name already in use gets a second state here, and the indexer keeps finding the first
        /// one with that name. Unity instead replaces the clip held under that name.
        /// </summary>
        public void AddClip(AnimationClip clip, string newName)
        {
            m_Clips.Add(clip);
            m_Names.Add(newName);
            States().Add(new AnimationState(clip, newName));
        }

        public AnimationState this[string name] => States().Find(s => s.name == name);

        public bool isPlaying => States().Exists(s => s.enabled);

        public bool IsPlaying(string name) => this[name]?.enabled == true;

        public bool Play() => m_Clip != null && Play(m_Clip.name);

        // Stops the other states; an already playing state goes on without rewinding, as in Unity.
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null || !isActiveAndEnabled)
            {
                return false;
            }
            foreach (AnimationState s in States())
            {
                if (s != state)
                {
                    s.enabled = false;
                    s.time = 0f;
                }
            }
            state.enabled = true;
            if (!s_Playing.Contains(this))
            {
                s_Playing.Add(this);
            }
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in States())
            {
                s.enabled = false;
                s.time = 0f;
            }
        }

        public IEnumerator GetEnumerator() => States().ToArray().GetEnumerator();

        List<AnimationState> States()
        {
            if (m_States == null)
            {
                m_States = new List<AnimationState>();
                for (int i = 0; i < m_Clips.Count; i++)
                {
                    m_States.Add(new AnimationState(m_Clips[i], m_Names[i]));
                }
            }
            return m_States;
        }

        // Playing states advance in game time; a Once (or Default) state stops and rewinds at its end.
        internal static void AdvanceAll(float dt)
        {
            foreach (Animation a in s_Playing.ToArray())
            {
                if (a.m_Destroyed || !a.isPlaying)
                {
                    s_Playing.Remove(a);
                    continue;
                }
                if (!a.isActiveAndEnabled || !Runtime.IsLive(a.m_GameObject))
                {
                    continue;
                }
                foreach (AnimationState s in a.States())
                {
                    if (!s.enabled)
                    {
                        continue;
                    }
                    // Time grows by dt alone, because a state in this stub has no speed. Unity's
                    // AnimationState has a speed that scales how fast its time advances.
                    s.time += dt;
                    if ((s.clip.wrapMode == WrapMode.Once || s.clip.wrapMode == WrapMode.Default) && s.time >= s.length)
                    {
                        s.enabled = false;
                        s.time = 0f;
                    }
                }
            }
        }
    }
}
