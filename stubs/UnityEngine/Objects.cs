// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): only what the game's scripts call. Messages (Awake,
// OnEnable, Start, Update, OnDisable) are called by name, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// This stub does not overload == as Unity does, so a destroyed object still compares unequal
    /// to null here; in Unity it equals null.
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        public static Object Instantiate(Object original)
        {
            // Only prefabs from Resources.Load can be instantiated here, and anything else throws
            // InvalidCastException; Unity's Instantiate clones any object.
            return ((Prefab)original).Build();
        }

        public static void Destroy(Object obj)
        {
            // Destroy acts at once here, disabling, detaching and marking the object, while Unity
            // waits until the end of the frame. Destroy on a component does nothing in this stub,
            // unlike Unity, which removes that component.
            GameObject go = obj as GameObject;
            if (go != null && !go.destroyed)
            {
                if (go.activeInHierarchy)
                {
                    go.Activate(false);
                }
                go.MarkDestroyed();
                go.transform.parent = null;
                Host.roots.Remove(go);
            }
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();
        private bool _active = true;
        internal bool destroyed;

        public Transform transform { get; private set; }
        public int layer;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool active)
        {
            this.name = name;
            _active = active;
            transform = new Transform();
            Attach(transform);
            Host.roots.Add(this);
        }

        public bool activeSelf
        {
            get { return _active; }
        }

        public bool activeInHierarchy
        {
            get { return _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            _active = value;
            if (was != activeInHierarchy)
            {
                Activate(value);
            }
        }

        /// <summary>Awake once, then OnEnable or OnDisable, down the active part of the hierarchy.</summary>
        internal void Activate(bool on)
        {
            foreach (MonoBehaviour mb in _components.OfType<MonoBehaviour>().ToList())
            {
                if (on && !mb.awoken)
                {
                    mb.awoken = true;
                    mb.Send("Awake");
                }
                if (mb.enabled)
                {
                    mb.Send(on ? "OnEnable" : "OnDisable");
                }
            }
            foreach (Transform child in transform.Children())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Activate(on);
                }
            }
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (Transform child in transform.Children())
            {
                child.gameObject.MarkDestroyed();
            }
        }

        private void Attach(Component c)
        {
            c.gameObject = this;
            _components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && activeInHierarchy)
            {
                mb.awoken = true;
                mb.Send("Awake");
                mb.Send("OnEnable");
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return _components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>(false).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                found.AddRange(_components.OfType<T>());
                foreach (Transform child in transform.Children())
                {
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
                }
            }
            return found.ToArray();
        }

        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (MonoBehaviour mb in _components.OfType<MonoBehaviour>().ToList())
            {
                received |= mb.Send(methodName);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled here does not call OnEnable or OnDisable, unlike Unity, which calls them
        /// when enabled changes on an active object.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>Runs the routine to its first yield now; the host's frames run the rest.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Host.Step(this, routine);
        }

        /// <summary>Calls the parameterless method of that name, of any access; false when there is none.</summary>
        internal bool Send(string methodName)
        {
            for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    try
                    {
                        m.Invoke(this, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                    return true;
                }
            }
            return false;
        }
    }

    public class Transform : Component, IEnumerable
    {
        private Transform _parent;
        private readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                bool was = gameObject.activeInHierarchy;
                if (_parent != null)
                {
                    _parent._children.Remove(this);
                }
                else
                {
                    Host.roots.Remove(gameObject);
                }
                _parent = value;
                if (value != null)
                {
                    value._children.Add(this);
                }
                else if (!gameObject.destroyed)
                {
                    Host.roots.Add(gameObject);
                }
                if (was != gameObject.activeInHierarchy)
                {
                    gameObject.Activate(!was);
                }
            }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        internal List<Transform> Children()
        {
            return _children.ToList();
        }

        public IEnumerator GetEnumerator()
        {
            return Children().GetEnumerator();
        }
    }
}
