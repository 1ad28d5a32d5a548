// Stand-in for Unity's UnityEvent (no Unity on these machines): a list of listeners that Invoke calls in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        // A clone made by Instantiate gets its own copy of this list (the listeners wired so far).
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }

        // Listeners added or removed while it runs take effect from the next Invoke.
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) call();
        }
    }
}
