// Stand-in for Unity's Component, Behaviour and MonoBehaviour (no Unity on these machines).
using System;
using System.Collections;

namespace UnityEngine
{
    public partial class Component : Object
    {
        internal bool awoken, started, enableCalled;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        internal override string GetName() { return gameObject.name; }
        internal override void SetName(string value) { gameObject.name = value; }

        internal virtual bool IsEnabled { get { return true; } }
        internal bool Running { get { return !destroyed && IsEnabled && gameObject.activeInHierarchy; } }

        // Called by the frame for active, enabled engine components (before the scripts' Update / after their FixedUpdate).
        internal virtual void OnEngineUpdate() { }
        internal virtual void OnEngineFixedUpdate() { }
        // Called on a clone after its fields were copied from the original.
        internal virtual void OnCloned() { }

        internal void Refresh(bool goActive)
        {
            if (destroyed) return;
            if (goActive && !awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
            }
            bool on = goActive && IsEnabled && !destroyed;
            if (on && !enableCalled)
            {
                enableCalled = true;
                Engine.Call(this, "OnEnable");
            }
            else if (!on && enableCalled)
            {
                enableCalled = false;
                Engine.Call(this, "OnDisable");
            }
            if (!goActive && this is MonoBehaviour m) m.StopAllCoroutines();
        }

        public bool CompareTag(string tag) { return gameObject.tag == tag; }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>(bool includeInactive) { return gameObject.GetComponentsInParent<T>(includeInactive); }
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
    }

    public partial class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (gameObject != null) Refresh(gameObject.activeInHierarchy);
            }
        }
        internal override bool IsEnabled { get { return isEnabled; } }
        public bool isActiveAndEnabled { get { return Running; } }
    }

    public partial class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // Unity throws for a repeat rate at or below zero, but this stub queues any rate, and
            // Invoke passes -1 for a single call.
            Engine.invokes.Add(new Engine.PendingInvoke { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == (object)this); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var routine = Engine.Invoke(this, methodName, value, false) as IEnumerator;
            if (routine == null) return null;
            Coroutine co = StartCoroutine(routine);
            if (co != null) co.methodName = methodName;
            return co;
        }
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(c => c.owner == (object)this && c.Runs(routine)); }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(c => c.owner == (object)this && c.methodName == methodName); }
        public void StopAllCoroutines() { Engine.StopCoroutines(c => c.owner == (object)this); }
    }
}
