// Stand-in for Unity's yield instructions (WaitForSeconds, WaitForEndOfFrame, Coroutine, CustomYieldInstruction, AsyncOperation).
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

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // A running coroutine; FrameLoop resumes it when what it yielded is over.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal bool m_Done;
        internal int m_WaitKind;
        internal object m_WaitObject;
        internal double m_WaitUntil;
        internal int m_YieldFrame;
        internal List<Coroutine> m_Waiters;

        internal Coroutine() { }
    }

    // Waits while keepWaiting is true (checked once a frame, after Update).
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public virtual void Reset() { }
    }

    // A background job (scene load, resource load); a coroutine that yields it waits until isDone.
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        internal float m_Progress;

        public virtual bool isDone { get { return m_IsDone; } }

        public virtual float progress { get { return m_Progress; } }

        internal void Complete()
        {
            m_IsDone = true;
            m_Progress = 1f;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;

        public Object asset { get { return m_Asset; } }
    }
}
