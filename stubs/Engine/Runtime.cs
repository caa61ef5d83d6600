// Stand-in for Unity's player loop: scenes, frames, messages, coroutines, invokes, destruction
// and cloning. Time moves only when the host steps frames, so a run is the same every time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static readonly List<Action> FrameCallbacks = new List<Action>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int deferAwake;
        internal static double time;
        internal static int frame;
        internal static string pendingScene;
        internal static AsyncOperation pendingOperation;
        internal static bool quitRequested;
        internal static bool quit;

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public int frame;
        }

        internal static float DeltaTime
        {
            get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); }
        }

        #region Objects

        /// <summary>
        /// Active objects of the scene in hierarchy order.
        /// </summary>
        internal static List<GameObject> ActiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in Roots.ToArray())
            {
                Collect(root, list);
            }
            return list;
        }

        internal static void Collect(GameObject go, List<GameObject> list)
        {
            if (go.destroyed || !go.activeSelf_)
            {
                return;
            }
            list.Add(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                Collect(child.gameObject, list);
            }
        }

        /// <summary>
        /// Sends Awake to each component of an active object that has not had it.
        /// </summary>
        internal static void AwakeTree(GameObject go)
        {
            if (deferAwake > 0 || go.destroyed || !go.IsInScene || !go.activeInHierarchy)
            {
                return;
            }
            // Only Awake is sent; Unity follows Awake with OnEnable for enabled scripts, which
            // never happens here.
            for (int i = 0; i < go.components.Count; i++)
            {
                Component c = go.components[i];
                if (!c.awakened && !c.destroyed)
                {
                    c.awakened = true;
                    Send(c, "Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                AwakeTree(child.gameObject);
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!(obj is null) && !destroyQueue.Contains(obj))
            {
                destroyQueue.Add(obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components.ToArray())
                {
                    DestroyComponent(c);
                }
                Transform parent = go.transform.parent;
                if (parent is null)
                {
                    Roots.Remove(go);
                }
                else
                {
                    parent.children.Remove(go.transform);
                }
                go.destroyed = true;
            }
            else if (obj is Transform t)
            {
                DestroyNow(t.gameObject);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyComponent(Component c)
        {
            // No OnDisable comes before OnDestroy, as it would in Unity; the component's
            // coroutines and pending invokes are dropped with it.
            if (c.awakened)
            {
                Send(c, "OnDestroy");
            }
            c.destroyed = true;
            coroutines.RemoveAll(r => ReferenceEquals(r.owner, c));
            invokes.RemoveAll(r => ReferenceEquals(r.owner, c));
        }

        #endregion

        #region Messages

        static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m))
            {
                return m;
            }
            for (Type t = type; t != null && m == null; t = t.BaseType)
            {
                foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (candidate.Name == name)
                    {
                        m = candidate;
                        break;
                    }
                }
            }
            methods[(type, name)] = m;
            return m;
        }

        /// <summary>
        /// Calls a message by name at any access level; an exception is printed, as Unity logs it.
        /// </summary>
        internal static void Send(Component c, string name, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(c, m.GetParameters().Length == args.Length ? args : null);
            }
            catch (TargetInvocationException e)
            {
                ConsoleHost.Print("Exception: " + e.InnerException);
            }
        }

        internal static void Broadcast(string name, params object[] args)
        {
            foreach (GameObject go in ActiveObjects())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c.awakened && !c.destroyed)
                    {
                        Send(c, name, args);
                    }
                }
            }
        }

        #endregion

        #region Coroutines and invokes

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            coroutines.Add(co);
            co.Advance();
            return co;
        }

        internal static void StopInactiveCoroutines()
        {
            coroutines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        internal static void FinishCoroutine(Coroutine co)
        {
            coroutines.Remove(co);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = time + delay, frame = frame });
        }

        internal static void CancelInvoke(MonoBehaviour owner)
        {
            invokes.RemoveAll(r => ReferenceEquals(r.owner, owner));
        }

        #endregion

        #region Frames and scenes

        /// <summary>
        /// One frame: Start, Update, invokes, coroutines, timers and tweens, LateUpdate, then the
        /// end of the frame (destruction, scene loads, quit).
        /// </summary>
        internal static void Step()
        {
            if (quit)
            {
                return;
            }
            time += DeltaTime;
            frame++;
            Input.BeginFrame();
            List<Behaviour> behaviours = new List<Behaviour>();
            foreach (GameObject go in ActiveObjects())
            {
                foreach (Component c in go.components)
                {
                    if (c is Behaviour b && b.awakened)
                    {
                        behaviours.Add(b);
                    }
                }
            }
            foreach (Behaviour b in behaviours)
            {
                if (Live(b) && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (Behaviour b in behaviours)
            {
                if (Live(b))
                {
                    Send(b, "Update");
                }
            }
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.frame < frame && inv.due <= time + 1e-6 && invokes.Remove(inv) && !inv.owner.destroyed)
                {
                    Send(inv.owner, inv.method);
                }
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.lastFrame < frame && coroutines.Contains(co))
                {
                    co.Advance();
                }
            }
            foreach (Action callback in FrameCallbacks.ToArray())
            {
                callback();
            }
            foreach (Behaviour b in behaviours)
            {
                if (Live(b))
                {
                    Send(b, "LateUpdate");
                }
            }
            EndOfFrame();
        }

        static bool Live(Behaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
            // The whole load waits for allowSceneActivation and then happens at one end of frame;
            // Unity loads in the background over several frames and reports progress, which this
            // stub has no member for.
            if (pendingOperation != null && pendingOperation.allowSceneActivation)
            {
                pendingScene = pendingOperation.sceneName;
                pendingOperation.done = true;
                pendingOperation = null;
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
            if (quitRequested)
            {
                Broadcast("OnApplicationQuit");
                // After this, Step returns at once. Unlike Unity on quit, no object is destroyed
                // and no OnDisable or OnDestroy is sent.
                quit = true;
            }
        }

        /// <summary>
        /// Destroys every object not kept with DontDestroyOnLoad, then builds the scene and wakes it.
        /// </summary>
        internal static void LoadScene(string name)
        {
            Action build;
            if (!Scenes.TryGetValue(name, out build))
            {
                ConsoleHost.Print("Scene '" + name + "' is not registered");
                return;
            }
            foreach (GameObject root in Roots.ToArray())
            {
                if (!root.kept)
                {
                    DestroyNow(root);
                }
            }
            deferAwake++;
            try
            {
                build();
            }
            finally
            {
                deferAwake--;
            }
            foreach (GameObject root in Roots.ToArray())
            {
                AwakeTree(root);
            }
        }

        internal static void Reset()
        {
            foreach (GameObject root in Roots.ToArray())
            {
                DestroyNow(root);
            }
            Roots.Clear();
            Scenes.Clear();
            FrameCallbacks.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            invokes.Clear();
            deferAwake = 0;
            time = 0;
            frame = 0;
            pendingScene = null;
            pendingOperation = null;
            quitRequested = false;
            quit = false;
        }

        #endregion

        #region Cloning

        /// <summary>
        /// Clones the hierarchy of a GameObject or of a component's GameObject; references inside
        /// the hierarchy point inside the clone and each clone gets its own UnityEvents.
        /// </summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            deferAwake++;
            GameObject copy;
            try
            {
                copy = CloneObject(source, null, map);
                copy.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component from)
                    {
                        CopyFields(from, (Component)pair.Value, map);
                    }
                }
            }
            finally
            {
                deferAwake--;
            }
            AwakeTree(copy);
            return map[original];
        }

        static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.activeSelf_ = source.activeSelf_;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            for (int i = 1; i < source.components.Count; i++)
            {
                Component c = (Component)Activator.CreateInstance(source.components[i].GetType(), true);
                copy.Attach(c);
                map[source.components[i]] = c;
            }
            foreach (Transform child in source.transform.children)
            {
                CloneObject(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        /// <summary>
        /// Serialized fields: public ones and those marked [SerializeField].
        /// </summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly)
                    {
                        yield return f;
                    }
                }
            }
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (value is Object o && map.TryGetValue(o, out mapped))
            {
                return mapped;
            }
            if (value is Events.UnityEventBase)
            {
                // The clone gets a fresh, empty event, so listeners set up on the original are not
                // carried over, including persistent ones that Unity would copy.
                return Activator.CreateInstance(value.GetType());
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            // Lists and instances of serializable classes are returned as they are, so the clone
            // shares them with the original; Unity's serialized copy gives the clone its own.
            return value;
        }

        #endregion

        #region Layout

        /// <summary>
        /// Adds a component as the editor lays it out: each null serialized field that holds a
        /// GameObject or a Component gets a new child named after the field, filled the same way;
        /// a Transform field gets the component's own transform.
        /// </summary>
        internal static Component Lay(GameObject go, Type type)
        {
            deferAwake++;
            Component c;
            try
            {
                c = go.AddComponent(type);
                foreach (FieldInfo f in SerializedFields(type))
                {
                    if (f.GetValue(c) != null || f.DeclaringType.Assembly == typeof(Object).Assembly)
                    {
                        continue;
                    }
                    if (typeof(Transform).IsAssignableFrom(f.FieldType))
                    {
                        f.SetValue(c, c.transform);
                    }
                    else if (f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType))
                    {
                        GameObject child = new GameObject(f.Name);
                        child.transform.SetParent(go.transform, false);
                        f.SetValue(c, f.FieldType == typeof(GameObject) ? (object)child : Lay(child, f.FieldType));
                    }
                }
            }
            finally
            {
                deferAwake--;
            }
            AwakeTree(go);
            return c;
        }

        #endregion
    }

    /// <summary>
    /// A routine running on the frame loop.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        Func<bool> wait;
        internal int lastFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>
        /// Resumes the routine once what it waits for is there: null for the next frame,
        /// WaitForSeconds by the engine's time, an AsyncOperation once done, another routine
        /// once it ends.
        /// </summary>
        internal void Advance()
        {
            lastFrame = Runtime.frame;
            if (wait != null && !wait())
            {
                return;
            }
            wait = null;
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                ConsoleHost.Print("Exception: " + e);
                more = false;
            }
            if (!more)
            {
                done = true;
                Runtime.FinishCoroutine(this);
                return;
            }
            object current = routine.Current;
            if (current is WaitForSeconds w)
            {
                // Counts the stepped Runtime.time, so the wait takes that many Steps' worth of
                // DeltaTime rather than real seconds, and no time scale applies as it would in
                // Unity.
                double until = Runtime.time + w.m_Seconds - 1e-6;
                wait = () => Runtime.time >= until;
            }
            else if (current is AsyncOperation op)
            {
                wait = () => op.isDone;
            }
            else if (current is Coroutine co)
            {
                wait = () => co.done;
            }
            else if (current is IEnumerator nested)
            {
                Coroutine inner = owner.StartCoroutine(nested);
                wait = () => inner.done;
            }
        }

    }
}
