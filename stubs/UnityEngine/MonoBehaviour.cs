// Stand-in for Unity's MonoBehaviour: the script base whose messages FrameLoop calls; coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_EnableDelivered;
        internal List<Coroutine> m_Coroutines = new List<Coroutine>();

        internal override void ResetForCopy()
        {
            m_Awoken = false;
            m_Started = false;
            m_EnableDelivered = false;
            m_Coroutines = new List<Coroutine>();
        }

        internal override void OnEnabledChanged()
        {
            if (m_GameObject == null || !m_Awoken || m_Destroyed || !m_GameObject.activeInHierarchy) return;
            if (m_Enabled && !m_EnableDelivered)
            {
                m_EnableDelivered = true;
                FrameLoop.Call(this, "OnEnable");
            }
            else if (!m_Enabled && m_EnableDelivered)
            {
                m_EnableDelivered = false;
                FrameLoop.Call(this, "OnDisable");
            }
        }

        public static void print(object message) { Debug.Log(message); }

        // Runs the routine up to its first yield now; it goes on in the frames after.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return FrameLoop.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, value == null ? 0 : 1, typeof(MonoBehaviour));
            if (m == null && value == null) m = Messages.Find(GetType(), methodName, 1, typeof(MonoBehaviour));
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            IEnumerator routine;
            try
            {
                routine = (IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
            return FrameLoop.StartCoroutine(this, routine, methodName);
        }

        // By name: only the coroutines that were started by name, as the engine does.
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in m_Coroutines.ToArray())
                if (c.m_MethodName == methodName) FrameLoop.StopCoroutine(c);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in m_Coroutines.ToArray())
                if (ReferenceEquals(c.m_Routine, routine)) FrameLoop.StopCoroutine(c);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.m_Owner == this) FrameLoop.StopCoroutine(routine);
        }

        public void StopAllCoroutines()
        {
            FrameLoop.StopAllCoroutines(this);
        }

        // Scaled time; goes on while the object is disabled or inactive, until cancelled or destroyed.
        public void Invoke(string methodName, float time)
        {
            FrameLoop.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // The repeatRate goes on unchecked here, whereas Unity throws a UnityException for any
            // rate of 0.00001 or less other than exactly 0.
            FrameLoop.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke() { FrameLoop.CancelInvoke(this, null); }

        public void CancelInvoke(string methodName) { FrameLoop.CancelInvoke(this, methodName); }

        public bool IsInvoking() { return FrameLoop.IsInvoking(this, null); }

        public bool IsInvoking(string methodName) { return FrameLoop.IsInvoking(this, methodName); }
    }
}
