// Stands in for Unity's engine: UnityEngine.Events (UnityAction and UnityEvent with runtime listeners).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] internal readonly List<Delegate> m_Listeners = new List<Delegate>();

        public void RemoveAllListeners() => m_Listeners.Clear();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => m_Listeners.Add(call);
        public void RemoveListener(UnityAction call) => m_Listeners.Remove(call);

        /// <summary>
        /// Calls only AddListener listeners; Unity's UnityEvent also invokes persistent listeners
        /// set in the Inspector.
        /// </summary>
        public void Invoke()
        {
            foreach (Delegate d in m_Listeners.ToArray())
            {
                ((UnityAction)d)();
            }
        }
    }
}
