// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform and the asset types (ScriptableObject, TextAsset, Sprite, AudioClip),
// for the members the game's scripts call, with Unity's semantics where the scripts rely on them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        private string m_name = "";
        internal bool destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_name; }

        internal virtual void SetName(string value) { m_name = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>
        /// Destroys the object at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Runtime.QueueDestroy(obj);
        }

        /// <summary>
        /// Keeps the object's GameObject when another scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            // A child object gets the mark too, but a scene load checks only roots, so a marked
            // child of an unmarked root is still destroyed; Unity accepts only root objects and
            // warns otherwise.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.kept = true;
            }
        }

        /// <summary>
        /// The first component of that type on an active object.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Runtime.ActiveObjects())
            {
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c) && !c.destroyed)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Clones a whole hierarchy; the clone is named "name(Clone)".
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Runtime.Clone(original);
        }
    }

    /// <summary>
    /// An object of the scene: a transform, components and children.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf_ = true;
        internal bool kept;
        internal bool inScene;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            Attach(new RectTransform());
            if (inScene)
            {
                Runtime.Roots.Add(this);
            }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelf_; }
        }

        internal bool activeInHierarchy
        {
            get
            {
                Transform p = transform.parent;
                return activeSelf_ && (p is null || p.gameObject.activeInHierarchy);
            }
        }

        internal bool IsInScene
        {
            get { return transform.root.gameObject.inScene; }
        }

        public void SetActive(bool value)
        {
            if (activeSelf_ == value)
            {
                return;
            }
            // Activating wakes components that have not had Awake, but neither direction sends
            // OnEnable or OnDisable, as Unity does.
            activeSelf_ = value;
            if (value)
            {
                Runtime.AwakeTree(this);
            }
            else
            {
                Runtime.StopInactiveCoroutines();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.m_Type0) == null)
                {
                    AddComponent(r.m_Type0);
                }
            }
            Runtime.AwakeTree(this);
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Runtime.ActiveObjects())
            {
                // Only a whole name matches; a path with '/', which Unity follows through the
                // hierarchy, is compared here as a plain name.
                if (go.name == name)
                {
                    return go;
                }
            }
            return null;
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }
    }

    /// <summary>
    /// Anything attached to a GameObject.
    /// </summary>
    public class Component : Object
    {
        internal GameObject go;
        internal bool awakened;
        internal bool started;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        internal override string GetName() { return go.name; }

        internal override void SetName(string value) { go.name = value; }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }
    }

    /// <summary>
    /// A component that can be enabled and disabled.
    /// </summary>
    public class Behaviour : Component
    {
        [SerializeField]
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            // Setting enabled only stores the flag; Unity also sends OnEnable or OnDisable, which
            // this stub never does.
            set { m_Enabled = value; }
        }
    }

    /// <summary>
    /// Base of the game's scripts: coroutines and invokes run on the engine's frame loop.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Runtime.StartCoroutine(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            // When the call falls due, a method name the script lacks is skipped silently, where
            // Unity logs an error.
            Runtime.Invoke(this, methodName, time);
        }

        public void CancelInvoke()
        {
            Runtime.CancelInvoke(this);
        }
    }

    /// <summary>
    /// Parent, children and local position and scale.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parent_;
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField]
        internal Vector3 m_LocalPosition = Vector3.zero;
        [SerializeField]
        internal Vector3 m_LocalScale = Vector3.one;

        public Transform parent
        {
            get { return parent_; }
        }

        internal Transform root
        {
            get { return parent_ is null ? this : parent_.root; }
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        internal Vector3 position
        {
            get
            {
                if (parent_ is null)
                {
                    return m_LocalPosition;
                }
                // No rotation exists in this stub, so the world position uses only parent
                // positions and scales. For example, local (2,0,0) under a parent at (10,0,0)
                // scaled 3 gives (16,0,0); Unity also rotates the offset.
                Vector3 s = parent_.lossyScale;
                Vector3 p = parent_.position;
                return new Vector3(p.x + m_LocalPosition.x * s.x, p.y + m_LocalPosition.y * s.y, p.z + m_LocalPosition.z * s.z);
            }
        }

        internal Vector3 lossyScale
        {
            get
            {
                Vector3 s = parent_ is null ? Vector3.one : parent_.lossyScale;
                return new Vector3(s.x * m_LocalScale.x, s.y * m_LocalScale.y, s.z * m_LocalScale.z);
            }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>
        /// With worldPositionStays the world position and scale are kept.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            Vector3 scale = lossyScale;
            if (parent_ is null)
            {
                Runtime.Roots.Remove(go);
            }
            else
            {
                parent_.children.Remove(this);
            }
            parent_ = parent;
            if (parent is null)
            {
                Runtime.Roots.Add(go);
                go.inScene = true;
            }
            else
            {
                parent.children.Add(this);
            }
            if (worldPositionStays)
            {
                Vector3 p = parent is null ? Vector3.zero : parent.position;
                Vector3 s = parent is null ? Vector3.one : parent.lossyScale;
                m_LocalPosition = new Vector3(Div(world.x - p.x, s.x), Div(world.y - p.y, s.y), Div(world.z - p.z, s.z));
                m_LocalScale = new Vector3(Div(scale.x, s.x), Div(scale.y, s.y), Div(scale.z, s.z));
            }
            if (go.activeInHierarchy)
            {
                Runtime.AwakeTree(go);
            }
        }

        static float Div(float a, float b)
        {
            return b == 0 ? 0 : a / b;
        }

        public void SetAsLastSibling()
        {
            List<Transform> list = parent_?.children;
            if (list != null)
            {
                list.Remove(this);
                list.Add(this);
            }
            else
            {
                Runtime.Roots.Remove(go);
                Runtime.Roots.Add(go);
            }
        }
    }

    /// <summary>
    /// Every object here carries a RectTransform, so UI code finds one on any object.
    /// </summary>
    public class RectTransform : Transform
    {
        [SerializeField]
        internal Vector2 m_SizeDelta = Vector2.zero;

        public Vector2 sizeDelta
        {
            // Only sizeDelta is stored; no anchors or layout act on it, unlike Unity's
            // RectTransform.
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }
    }

    /// <summary>
    /// Data asset; Resources fills it from JSON.
    /// </summary>
    public class ScriptableObject : Object
    {
    }

    /// <summary>
    /// A text file of Resources.
    /// </summary>
    public class TextAsset : Object
    {
        internal string m_Text;

        public string text
        {
            get { return m_Text; }
        }
    }

    /// <summary>
    /// An image; a blank placeholder here, known by its name.
    /// </summary>
    public class Sprite : Object
    {
    }

    /// <summary>
    /// A sound whose length comes from its WAV header.
    /// </summary>
    public class AudioClip : Object
    {
        internal float m_Length;

        public float length
        {
            get { return m_Length; }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}
