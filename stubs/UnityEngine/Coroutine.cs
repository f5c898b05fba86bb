// Stand-in of the Unity engine written for this project: coroutines and what they can wait for
// (null or any other value: the next frame; WaitForSeconds; another Coroutine; a nested IEnumerator;
// an AsyncOperation until isDone).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    // Completes on the main thread: SetDone (from any thread) hands it to the next frame, which sets
    // isDone and raises completed.
    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> m_Completed;

        public bool isDone { get; private set; }

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone)
                {
                    value(this);
                }
                else
                {
                    m_Completed += value;
                }
            }
            remove
            {
                m_Completed -= value;
            }
        }

        internal void SetDone()
        {
            PlayerLoop.Complete(this);
        }

        internal void Finish()
        {
            isDone = true;
            Action<AsyncOperation> completed = m_Completed;
            m_Completed = null;
            if (completed != null)
            {
                completed(this);
            }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal bool m_Done;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        object m_Wait;
        float m_ResumeTime;
        int m_YieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Push(routine);
        }

        internal bool IsReady()
        {
            if (m_Owner.m_Destroyed)
            {
                m_Done = true;
                return false;
            }
            if (Time.frameCount <= m_YieldFrame)
            {
                return false;
            }
            if (m_Wait is WaitForSeconds)
            {
                return Time.time >= m_ResumeTime;
            }
            if (m_Wait is Coroutine)
            {
                return ((Coroutine)m_Wait).m_Done;
            }
            if (m_Wait is AsyncOperation)
            {
                return ((AsyncOperation)m_Wait).isDone;
            }
            return true;
        }

        // Runs the routine up to its next yield.
        internal void Step()
        {
            while (m_Stack.Count > 0 && !m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    m_Done = true;
                    return;
                }
                if (!more)
                {
                    m_Stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator)
                {
                    m_Stack.Push((IEnumerator)current);
                    continue;
                }
                m_Wait = current;
                m_YieldFrame = Time.frameCount;
                if (current is WaitForSeconds)
                {
                    m_ResumeTime = Time.time + ((WaitForSeconds)current).m_Seconds;
                }
                return;
            }
            m_Done = true;
        }
    }
}
