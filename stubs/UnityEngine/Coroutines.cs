// Stand-in for Unity's coroutine types: YieldInstruction, WaitFor*, Coroutine, CustomYieldInstruction, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of what a coroutine can yield to wait.</summary>
    public class YieldInstruction
    {
    }

    /// <summary>Resumes the coroutine after the given seconds of scaled game time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float _seconds)
        {
            m_Seconds = _seconds;
        }
    }

    /// <summary>Resumes the coroutine after the frame's LateUpdate.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>A yieldable wait that lasts while keepWaiting is true, checked once a frame.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    /// <summary>Resumes the coroutine after the given seconds of real time.</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float m_WaitUntil;

        public WaitForSecondsRealtime(float _time)
        {
            m_WaitUntil = Time.realtimeSinceStartup + _time;
        }

        public override bool keepWaiting
        {
            get { return Time.realtimeSinceStartup < m_WaitUntil; }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;

        public WaitUntil(Func<bool> _predicate)
        {
            m_Predicate = _predicate;
        }

        public override bool keepWaiting
        {
            get { return !m_Predicate(); }
        }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> m_Predicate;

        public WaitWhile(Func<bool> _predicate)
        {
            m_Predicate = _predicate;
        }

        public override bool keepWaiting
        {
            get { return m_Predicate(); }
        }
    }

    /// <summary>
    /// Work done over several frames (loading). Subclasses either set m_IsDone/m_Progress or
    /// override isDone/progress; a coroutine yielding it resumes once isDone.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;

        public virtual bool isDone
        {
            get { return m_IsDone; }
        }

        public virtual float progress
        {
            get { return m_IsDone ? 1f : m_Progress; }
        }

        public int priority { get; set; }

        public bool allowSceneActivation { get; set; } = true;
    }

    /// <summary>A running coroutine, as StartCoroutine returns it; yielding it waits for its end.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal object m_Wait;
        internal int m_YieldFrame;
        internal float m_ResumeTime;

        internal Coroutine(MonoBehaviour _owner, IEnumerator _routine, string _methodName)
        {
            m_Owner = _owner;
            m_Routine = _routine;
            m_MethodName = _methodName;
            m_Stack.Push(_routine);
        }

        internal bool WaitsForEndOfFrame
        {
            get { return m_Wait is WaitForEndOfFrame; }
        }

        /// <summary>Whether the wait it last yielded is over (checked in the frame's coroutine pass).</summary>
        internal bool IsReady()
        {
            if (Time.frameCount <= m_YieldFrame)
            {
                return false;
            }
            if (m_Wait is WaitForSeconds)
            {
                return Time.time >= m_ResumeTime;
            }
            Coroutine other = m_Wait as Coroutine;
            if (other != null)
            {
                return other.m_Done;
            }
            AsyncOperation operation = m_Wait as AsyncOperation;
            if (operation != null)
            {
                return operation.isDone;
            }
            CustomYieldInstruction custom = m_Wait as CustomYieldInstruction;
            if (custom != null)
            {
                return !custom.keepWaiting;
            }
            return true;
        }

        /// <summary>Runs the routine (and the enumerators it nests) to its next wait or its end.</summary>
        internal void Advance()
        {
            while (!m_Done)
            {
                if (m_Stack.Count == 0)
                {
                    m_Done = true;
                    return;
                }
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, m_Owner);
                    m_Done = true;
                    return;
                }
                if (m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    m_Stack.Pop();
                    continue;
                }
                object yielded = top.Current;
                IEnumerator nested = yielded as IEnumerator;
                if (nested != null && !(yielded is CustomYieldInstruction))
                {
                    m_Stack.Push(nested);
                    continue;
                }
                m_Wait = yielded;
                m_YieldFrame = Time.frameCount;
                WaitForSeconds seconds = yielded as WaitForSeconds;
                if (seconds != null)
                {
                    m_ResumeTime = Time.time + seconds.m_Seconds;
                }
                return;
            }
        }
    }
}
