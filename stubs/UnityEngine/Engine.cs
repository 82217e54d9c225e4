// Stand-in for the Unity engine's player loop: the scene's lifecycle messages, coroutines, Instantiate and
// Destroy, driven frame by frame by the host (example/Program.cs) and the tests through Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static List<GameObject> objects = new List<GameObject>();
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Object> pendingDestroys = new List<Object>();
        static bool loading;

        /// <summary>Exceptions thrown by the scripts' messages and coroutines; Unity logs them and goes on.</summary>
        public static List<Exception> Exceptions = new List<Exception>();
        public static bool QuitRequested;
        /// <summary>Raised at the end of every frame; input stand-ins forget this frame's presses.</summary>
        public static event Action FrameEnded;

        /// <summary>Builds a scene: nothing wakes while it runs; then Awake and OnEnable run in the order the components were added.</summary>
        public static void LoadScene(Action build)
        {
            loading = true;
            int first = order;
            try { build(); }
            finally { loading = false; }
            List<MonoBehaviour> added = objects.SelectMany(go => go.m_Components).OfType<MonoBehaviour>().Where(mb => mb.m_Order >= first).ToList();
            added.Sort((a, b) => a.m_Order.CompareTo(b.m_Order));
            foreach (MonoBehaviour mb in added) if (!mb.m_Awoken) Wake(mb);
        }

        /// <summary>Marks a root object as a prefab: kept outside the scene, it receives no messages.</summary>
        public static GameObject Prefab(GameObject root) { root.m_OutsideScene = true; return root; }

        internal static void Register(GameObject go) { objects.Add(go); }

        static int order;

        internal static Component AddComponent(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            if (c is MonoBehaviour mb)
            {
                mb.m_Order = order++;
                if (!IsEngineType(type)) FillSerializedDefaults(mb);
            }
            go.m_Components.Add(c);
            if (c is MonoBehaviour b && !loading) Wake(b);
            return c;
        }

        static void Wake(MonoBehaviour mb)
        {
            GameObject go = mb.gameObject;
            if (mb.m_Destroyed || !go.InScene || !go.activeInHierarchy) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                behaviours.Add(mb);
                Send(mb, "Awake");
            }
            if (mb.enabled && go.activeInHierarchy && !mb.m_Destroyed)
            {
                Send(mb, "OnEnable");
                if (!mb.m_Started && !pendingStarts.Contains(mb)) pendingStarts.Add(mb);
            }
        }

        static void WakeTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToList())
                if (c is MonoBehaviour mb) Wake(mb);
            foreach (Transform child in go.transform.m_Children.ToList())
                if (go.activeInHierarchy && child.gameObject.m_ActiveSelf) WakeTree(child.gameObject);
        }

        static void SleepTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToList())
                if (c is MonoBehaviour mb && mb.m_Awoken)
                {
                    if (mb.enabled) Send(mb, "OnDisable");
                    coroutines.RemoveAll(co => co.owner == mb);
                }
            foreach (Transform child in go.transform.m_Children.ToList())
                if (child.gameObject.m_ActiveSelf) SleepTree(child.gameObject);
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.m_ActiveSelf == value) return;
            bool was = go.InScene && go.activeInHierarchy;
            go.m_ActiveSelf = value;
            Changed(go, was);
        }

        static void Changed(GameObject go, bool was)
        {
            bool now = go.InScene && go.activeInHierarchy;
            if (loading || was == now) return;
            if (now) WakeTree(go); else SleepTree(go);
        }

        internal static void SetParent(Transform t, Transform parent)
        {
            bool was = t.gameObject.InScene && t.gameObject.activeInHierarchy;
            if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
            t.m_Parent = parent;
            if (parent != null) parent.m_Children.Add(t);
            Changed(t.gameObject, was);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.m_Awoken || !b.gameObject.InScene || !b.gameObject.activeInHierarchy) return;
            if (mb.enabled) Wake(mb); else Send(mb, "OnDisable");
        }

        internal static GameObject Find(string name)
        {
            // Only whole names are matched here, unlike Unity's GameObject.Find, which also takes
            // a path of names such as "a/b".
            return objects.FirstOrDefault(go => go.name == name && go.InScene && go.activeInHierarchy);
        }

        internal static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in objects)
                if (go.InScene && go.activeInHierarchy)
                    foreach (Component c in go.m_Components)
                        if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }

        // ---------------------------------------------------------------- messages

        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Lookup(Type type, string message)
        {
            if (methods.TryGetValue((type, message), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                if (found != null) break;
            }
            return methods[(type, message)] = found;
        }

        static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = Lookup(mb.GetType(), message);
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException, mb.GetType().Name + "." + message); }
        }

        static void Report(Exception e, string where)
        {
            Exceptions.Add(e);
            Debug.LogError(where + ": " + e);
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutine(Coroutine c)
        {
            if (c == null) return;
            c.done = true;
            coroutines.Remove(c);
        }

        static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(e, c.owner.GetType().Name + " coroutine"); StopCoroutine(c); return; }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) StopCoroutine(c);
                    continue;
                }
                c.wait = top.Current;
                if (c.wait is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (c.wait is WaitForSeconds w) c.resumeAt = Time.timeAsDouble + w.seconds;
                return;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || !c.owner) continue;
                bool ready;
                if (c.wait is WaitForEndOfFrame) ready = endOfFrame;
                else if (endOfFrame) ready = false;
                else if (c.wait is WaitForSeconds) ready = Time.timeAsDouble >= c.resumeAt - 1e-6;
                else if (c.wait is Coroutine other) ready = other.done;
                else ready = true;
                if (ready) Advance(c);
            }
        }

        // ---------------------------------------------------------------- frames

        static bool Live(MonoBehaviour mb) { return mb && mb.enabled && mb.gameObject.InScene && mb.gameObject.activeInHierarchy; }

        /// <summary>One frame: Start, Update, coroutines, LateUpdate, end-of-frame coroutines, then the destroys of the frame.</summary>
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            while (true)
            {
                List<MonoBehaviour> ready = pendingStarts.Where(Live).ToList();
                if (ready.Count == 0) break;
                foreach (MonoBehaviour mb in ready)
                {
                    pendingStarts.Remove(mb);
                    if (mb.m_Started || !Live(mb)) continue;
                    mb.m_Started = true;
                    Send(mb, "Start");
                }
            }
            pendingStarts.RemoveAll(mb => !mb);
            foreach (MonoBehaviour mb in behaviours.ToList()) if (mb.m_Started && Live(mb)) Send(mb, "Update");
            // A coroutine started from Start or Update is advanced once by StartCoroutine and
            // again by this pass, so a yield of null there resumes in the same frame; Unity
            // resumes it only in the next frame.
            RunCoroutines(false);
            foreach (MonoBehaviour mb in behaviours.ToList()) if (mb.m_Started && Live(mb)) Send(mb, "LateUpdate");
            RunCoroutines(true);
            foreach (Object o in pendingDestroys.ToList()) DestroyNow(o);
            pendingDestroys.Clear();
            if (Time.frameCount == 1) SendAll("OnApplicationFocus", true);
            FrameEnded?.Invoke();
        }

        /// <summary>Sends a message to every live behaviour in the scene (OnApplicationQuit when the host stops).</summary>
        public static void SendAll(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (mb && mb.gameObject.InScene && (message == "OnApplicationQuit" || Live(mb))) Send(mb, message, args);
        }

        // ---------------------------------------------------------------- destroy

        internal static void Destroy(Object obj)
        {
            if (obj && !pendingDestroys.Contains(obj)) pendingDestroys.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            if (go == null) { DestroyComponent((Component)obj); return; }
            if (go.InScene && go.activeInHierarchy) SleepTree(go);
            DestroyTree(go);
            if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
            go.transform.m_Parent = null;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.m_Children.ToList()) DestroyTree(child.gameObject);
            foreach (Component c in go.m_Components.ToList())
            {
                if (c is MonoBehaviour mb && mb.m_Awoken) Send(mb, "OnDestroy");
                c.m_Destroyed = true;
            }
            go.m_Destroyed = true;
            objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb && mb.m_Awoken)
            {
                if (Live(mb)) Send(mb, "OnDisable");
                Send(mb, "OnDestroy");
            }
            c.m_Destroyed = true;
            c.gameObject.m_Components.Remove(c);
        }

        // ---------------------------------------------------------------- instantiate

        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(new Identity());
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            copy.m_OutsideScene = false;
            copy.transform.m_Parent = parent;
            if (parent != null) parent.m_Children.Add(copy.transform);
            Changed(copy, false);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            bool wasLoading = loading;
            loading = true;
            GameObject copy = new GameObject(source.name);
            copy.m_OutsideScene = true;
            copy.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.m_Components)
                if (!(c is Transform)) map[c] = AddComponent(copy, c.GetType());
            foreach (Transform child in source.transform.m_Children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.m_OutsideScene = false;
                childCopy.transform.m_Parent = copy.transform;
                copy.transform.m_Children.Add(childCopy.transform);
            }
            loading = wasLoading;
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsNotSerialized) return false;
            // Public readonly fields and fields of types Unity cannot serialize, a dictionary for
            // instance, still count here, so Instantiate copies them and the copy shares the same
            // object; Unity leaves such fields to the new object's own initializers.
            return IsEngineType(f.DeclaringType) || f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            // The copy gets a new empty event, unlike Unity, whose Instantiate keeps the listeners
            // set in the serialized event.
            if (value is Events.UnityEventBase) return Activator.CreateInstance(value.GetType());
            return value;
        }

        /// <summary>What Unity's serializer gives a scene's script: no null strings, arrays, lists or events in its serialized fields.</summary>
        static void FillSerializedDefaults(MonoBehaviour mb)
        {
            // Only strings, arrays, List<> and events are filled in here; a field of another
            // serializable class stays null, whereas Unity's serializer gives it a new instance.
            for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f) || f.GetValue(mb) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(mb, "");
                    else if (ft.IsArray) f.SetValue(mb, Array.CreateInstance(ft.GetElementType(), 0));
                    else if ((ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) || (typeof(Events.UnityEventBase).IsAssignableFrom(ft) && !ft.IsAbstract))
                        f.SetValue(mb, Activator.CreateInstance(ft));
                }
        }

        /// <summary>The stand-ins' own components (namespaced); the scripts are global or in GalvaFen.UI.</summary>
        static bool IsEngineType(Type t) { return t.Namespace != null && t.Namespace != "GalvaFen.UI"; }

        class Identity : IEqualityComparer<Object>
        {
            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }
    }
}
