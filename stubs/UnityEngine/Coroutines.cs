// Stands in for Unity's engine: coroutines and the yield instructions they wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Each coroutine runs as a stack of enumerators. Step advances the top enumerator until it
    /// yields a wait, pushing yielded enumerators and popping finished ones. ResumeCoroutines,
    /// given a frame phase, steps those whose wait that phase meets. An exception is logged and
    /// ends the coroutine, and a finished coroutine steps its waiters at once.
    /// </summary>
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait
        {
            None,
            NextFrame,
            Seconds,
            EndOfFrame,
            FixedUpdate,
            Routine
        }

        internal readonly MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal Wait m_Wait;
        internal double m_Until;
        internal int m_Frame;
        internal Coroutine m_Other;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Push(routine);
        }
    }

    internal static partial class Runtime
    {
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.m_Owner == (object)owner)
                {
                    co.m_Done = true;
                }
            }
        }

        // Resumes the coroutines waiting on the given phase of the frame.
        internal static void ResumeCoroutines(Coroutine.Wait phase)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.m_Done || co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.activeInHierarchy)
                {
                    continue;
                }
                bool ready;
                switch (co.m_Wait)
                {
                    case Coroutine.Wait.NextFrame:
                        ready = phase == Coroutine.Wait.NextFrame && Time.frameCount > co.m_Frame;
                        break;
                    case Coroutine.Wait.Seconds:
                        ready = phase == Coroutine.Wait.NextFrame && Time.frameCount > co.m_Frame && Time.s_Time >= co.m_Until;
                        break;
                    default:
                        ready = co.m_Wait == phase;
                        break;
                }
                if (ready)
                {
                    Step(co);
                }
            }
        }

        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0)
                    {
                        Finish(co);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                co.m_Frame = Time.frameCount;
                switch (y)
                {
                    case IEnumerator nested:
                        co.m_Stack.Push(nested);
                        continue;
                    case Coroutine other:
                        if (other.m_Done)
                        {
                            continue;
                        }
                        co.m_Wait = Coroutine.Wait.Routine;
                        co.m_Other = other;
                        return;
                    case WaitForSeconds w:
                        co.m_Wait = Coroutine.Wait.Seconds;
                        co.m_Until = Time.s_Time + w.m_Seconds;
                        return;
                    case WaitForEndOfFrame _:
                        co.m_Wait = Coroutine.Wait.EndOfFrame;
                        return;
                    case WaitForFixedUpdate _:
                        co.m_Wait = Coroutine.Wait.FixedUpdate;
                        return;
                    default:
                        co.m_Wait = Coroutine.Wait.NextFrame;
                        return;
                }
            }
        }

        // A finished coroutine resumes those yielding it at once.
        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            foreach (Coroutine waiter in coroutines.ToArray())
            {
                if (!waiter.m_Done && waiter.m_Wait == Coroutine.Wait.Routine && waiter.m_Other == co)
                {
                    waiter.m_Wait = Coroutine.Wait.None;
                    Step(waiter);
                }
            }
        }
    }
}
