// Stand-in for the Unity engine: coroutines and the yield instructions they wait on (null for the next frame,
// WaitForSeconds, WaitForEndOfFrame, a nested IEnumerator or Coroutine, an AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal object m_Waiting;
        internal float m_ResumeTime;
        internal int m_LastStepFrame = -1;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    internal static class Coroutines
    {
        private static readonly List<Coroutine> s_Running = new List<Coroutine>();

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine {m_Owner = owner};
            co.m_Stack.Push(routine);
            s_Running.Add(co);
            Step(co);
            return co;
        }

        public static void StopAll(MonoBehaviour owner)
        {
            foreach (var co in s_Running.ToArray())
                if (co.m_Owner == owner)
                    Finish(co);
        }

        internal static void Reset()
        {
            foreach (var co in s_Running.ToArray())
                Finish(co);
        }

        private static void Finish(Coroutine co)
        {
            co.m_Done = true;
            co.m_Stack.Clear();
            s_Running.Remove(co);
        }

        // Resumes every coroutine whose wait is over; endOfFrame selects those waiting for the end of the frame.
        public static void Tick(bool endOfFrame)
        {
            foreach (var co in s_Running.ToArray()) {
                if (co.m_Done)
                    continue;
                var owner = co.m_Owner;
                if (ReferenceEquals(owner, null) || owner.m_Destroyed || owner.m_GameObject == null ||
                    !owner.m_GameObject.activeInHierarchy) {
                    Finish(co);
                    continue;
                }
                if (endOfFrame != (co.m_Waiting is WaitForEndOfFrame))
                    continue;
                if (!endOfFrame && co.m_LastStepFrame == Time.frameCount)
                    continue;
                if (IsWaiting(co))
                    continue;
                Step(co);
            }
        }

        private static bool IsWaiting(Coroutine co)
        {
            switch (co.m_Waiting) {
                case WaitForSeconds _:
                    return Time.time < co.m_ResumeTime;
                case Coroutine inner:
                    return !inner.m_Done;
                case AsyncOperation operation:
                    return !operation.isDone;
                default:
                    return false;
            }
        }

        private static void Step(Coroutine co)
        {
            co.m_LastStepFrame = Time.frameCount;
            co.m_Waiting = null;
            while (!co.m_Done && co.m_Stack.Count > 0) {
                var top = co.m_Stack.Peek();
                bool moved;
                try {
                    moved = top.MoveNext();
                }
                catch (Exception e) {
                    Debug.LogException(e, co.m_Owner);
                    Finish(co);
                    return;
                }
                if (co.m_Done)
                    return;
                if (!moved) {
                    co.m_Stack.Pop();
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested) {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Waiting = current;
                if (current is WaitForSeconds wait)
                    co.m_ResumeTime = Time.time + wait.m_Seconds;
                return;
            }
            Finish(co);
        }
    }
}
