// Stand-in for Unity's player loop (no Unity on these machines): messages by name, frames, invokes,
// coroutines, destroys, cloning and the serializer's defaults.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public float due, repeat;
        }

        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engineAssembly = typeof(Engine).Assembly;

        internal static void Reset()
        {
            foreach (GameObject go in GameObject.all) go.destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            GameObject.all.Clear();
            components.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            coroutines.Clear();
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(Declared).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        // Calls a message on a script; a coroutine message is started. Returns whether the script has it.
        internal static bool Call(Component c, string message, object arg = null)
        {
            if (!(c is MonoBehaviour mb)) return false;
            MethodInfo m = Find(c.GetType(), message);
            if (m == null) return false;
            object result = Run(mb, m, arg);
            if (result is IEnumerator routine && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
            return true;
        }

        internal static object Invoke(MonoBehaviour mb, string method, object arg, bool parameterless)
        {
            MethodInfo m = Find(mb.GetType(), method);
            if (m == null || parameterless && m.GetParameters().Length > 0)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
                return null;
            }
            return Run(mb, m, arg);
        }

        static object Run(MonoBehaviour mb, MethodInfo m, object arg)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) };
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return System.Convert.ChangeType(value, type);
            return value;
        }

        // SendMessage: every script on the object that has the method gets it.
        internal static bool Send(GameObject go, string method, object value)
        {
            bool received = false;
            // Every script receives the message here even when its object is inactive, while Unity
            // does not send messages to inactive objects.
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) received |= Call(mb, method, value);
            return received;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(which).ToArray())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        static IEnumerable<FieldInfo> Fields(Type type, bool serializedOnly)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared))
                    if (!serializedOnly || !f.IsStatic && (t.Assembly == engineAssembly || Serialized(f))) yield return f;
        }

        static bool Serialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        static bool SerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Object).IsAssignableFrom(t)
                && !typeof(Delegate).IsAssignableFrom(t) && t != typeof(string) && !t.IsArray && !t.IsGenericType
                && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        // What Unity's serializer leaves in a scene object's null fields.
        internal static void FillSerializedDefaults(object target, int depth = 0)
        {
            // Nested serializable classes are filled only to seven levels below the component
            // here, while Unity's serializer has a depth limit of 10.
            if (depth > 7 || target.GetType().Assembly == engineAssembly) return;
            foreach (FieldInfo f in Fields(target.GetType(), false).Where(Serialized))
            {
                if (f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
                else if (SerializableClass(t))
                {
                    object value = Activator.CreateInstance(t, true);
                    FillSerializedDefaults(value, depth + 1);
                    f.SetValue(target, value);
                }
            }
        }

        internal static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var pairs = new List<(Component from, Component to)>();
            GameObject root = CloneObjects(source, null, map, pairs);
            foreach (var (from, to) in pairs)
            {
                // The hierarchy and local values of a transform were built by CloneObjects.
                foreach (FieldInfo f in Fields(from.GetType(), true).Where(f => f.DeclaringType != typeof(Transform)))
                    f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
                if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
                to.OnCloned();
            }
            root.active = source.activeSelf;
            return root;
        }

        static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(source.name, false) { tag = source.tag, layer = source.layer };
            go.active = parent != null && source.activeSelf;
            map[source] = go;
            if (source.transform.GetType() != typeof(Transform)) go.AddComponent(source.transform.GetType());
            Transform t = go.transform;
            t.SetParent(parent, false);
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    map[c] = t;
                    pairs.Add((c, t));
                    continue;
                }
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in source.transform.children.ToArray()) CloneObjects(child.gameObject, t, map, pairs);
            return go;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array a:
                    Array array = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(CopyValue(item, map, depth));
                    return copy;
            }
            Type t = value.GetType();
            if (depth > 7 || !SerializableClass(t)) return value;
            object clone = Activator.CreateInstance(t, true);
            foreach (FieldInfo f in Fields(t, true)) f.SetValue(clone, CopyValue(f.GetValue(value), map, depth + 1));
            return clone;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            switch (obj)
            {
                // A prefab made by Host.Prefab is destroyed here like a scene object, while Unity
                // refuses to destroy an asset and logs an error.
                case GameObject go:
                    foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                    foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                    go.destroyed = true;
                    go.transform.SetParent(null, false);
                    GameObject.all.Remove(go);
                    break;
                case Transform t:
                    if (t.gameObject.transform == t) Debug.LogError("Destroying the transform component is not permitted. Destroy the game object instead.");
                    break;
                case Component c:
                    DestroyComponent(c);
                    c.gameObject.components.Remove(c);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        static void DestroyComponent(Component c)
        {
            c.Refresh(false);
            if (c.awoken) Call(c, "OnDestroy");
            c.destroyed = true;
            components.Remove(c);
            invokes.RemoveAll(i => i.owner == (object)c);
            StopCoroutines(co => co.owner == (object)c);
        }

        static IEnumerable<Component> Live() { return components.ToArray().Where(c => c.Running); }

        static void StartPending()
        {
            foreach (Component c in Live())
                if (!c.started && c is MonoBehaviour)
                {
                    c.started = true;
                    Call(c, "Start");
                }
        }

        static void Message(string name)
        {
            foreach (Component c in Live())
                if (c.started) Call(c, name);
        }

        static void ResumeCoroutines(Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || !co.owner || !co.owner.gameObject.activeInHierarchy || !which(co)) continue;
                if (co.Ready) co.Step();
                if (co.done) coroutines.Remove(co);
            }
        }

        internal static void Frame(float dt)
        {
            Time.Advance(dt);
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.BeginFixedStep();
                StartPending();
                Message("FixedUpdate");
                foreach (Component c in Live()) c.OnEngineFixedUpdate();
                Physics.Step();
                ResumeCoroutines(co => co.atFixedUpdate);
                Time.EndFixedStep();
            }
            StartPending();
            foreach (Component c in Live()) c.OnEngineUpdate();
            Message("Update");
            foreach (PendingInvoke i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToArray())
            {
                if (!invokes.Contains(i)) continue;
                if (i.repeat > 0) i.due += i.repeat;
                else invokes.Remove(i);
                if (!i.owner) invokes.Remove(i);
                else Invoke(i.owner, i.method, null, true);
            }
            ResumeCoroutines(co => !co.atEndOfFrame && !co.atFixedUpdate);
            Message("LateUpdate");
            // OnGUI runs once per frame here, with no GUI events, while Unity calls it several
            // times a frame: for layout, for repaint and for each input event.
            Message("OnGUI");
            ResumeCoroutines(co => co.atEndOfFrame);
            foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToArray())
            {
                destroyQueue.Remove(d);
                if (d.obj) DestroyNow(d.obj);
            }
            SceneManager.EndOfFrame();
            Input.EndFrame();
        }
    }
}
