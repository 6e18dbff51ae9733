// Stand-in for Unity's GameObject, Component and Behaviour: components, tags, active state, messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool live;          // part of the running world (false for prefab assets)
        internal bool dontDestroy;   // kept across scene loads (roots only)
        bool selfActive = true;
        string objTag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Array.Empty<Type>()) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            live = Engine.assetDepth == 0;
            tr = new RectTransform();
            tr.go = this;
            this.components.Add(tr);
            Engine.Register(this);
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted here, even one that is not a defined tag, and null becomes
        /// Untagged. Unity throws for a tag that is missing from the tag manager.
        /// </summary>
        public string tag { get => objTag; set => objTag = value ?? "Untagged"; }
        public int layer { get; set; }
        public bool activeSelf => selfActive;
        public bool activeInHierarchy => selfActive && (tr.parent == null || tr.parent.gameObject.activeInHierarchy);
        public bool isStatic { get; set; }
        /// <summary>
        /// This stub always gives the active scene, whereas Unity reports the scene the object
        /// itself belongs to.
        /// </summary>
        public SceneManagement.Scene scene => SceneManagement.SceneManager.GetActiveScene();

        public void SetActive(bool value)
        {
            if (selfActive == value || destroyed) return;
            bool was = activeInHierarchy;
            selfActive = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
        }

        internal void SetActiveSilently(bool v) => selfActive = v;

        public bool CompareTag(string t) => objTag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type) => Engine.AddComponent(this, type);

        /// <summary>Stand-in rule: a missing concrete component is added (scene files are missing).</summary>
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        /// <summary>
        /// Unity returns null when no component of the type is found. Here a concrete component
        /// type is added instead, so the result is null only for interface, abstract or
        /// non-component types, or when the object is destroyed.
        /// </summary>
        public Component GetComponent(Type type)
        {
            var c = components.FirstOrDefault(x => type.IsInstanceOfType(x) && !x.destroyed);
            if (c == null && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !destroyed)
                c = AddComponent(type);
            return c;
        }
        public Component GetComponent(string type) =>
            components.FirstOrDefault(x => x.GetType().Name == type && !x.destroyed);
        public bool TryGetComponent<T>(out T component)
        {
            component = (T)(object)components.FirstOrDefault(x => x is T && !x.destroyed);
            return component != null;
        }
        public T[] GetComponents<T>() => components.Where(x => x is T && !x.destroyed).Cast<T>().ToArray();
        public Component[] GetComponents(Type type) => components.Where(x => type.IsInstanceOfType(x) && !x.destroyed).ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public Component GetComponentInChildren(Type type, bool includeInactive = false) =>
            (Component)Engine.InChildren(this, type, includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Engine.InChildren(this, typeof(T), includeInactive).Cast<T>().ToArray();
        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy)
                    foreach (var c in t.gameObject.components) if (c is T x && !c.destroyed) return x;
            return default;
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (Transform t = tr; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy)
                    list.AddRange(t.gameObject.components.Where(c => !c.destroyed).OfType<T>());
            return list.ToArray();
        }

        public void SendMessage(string methodName) => Engine.SendMessage(this, methodName, null, false);
        public void SendMessage(string methodName, object value) => Engine.SendMessage(this, methodName, value, true);
        /// <summary>
        /// The options argument is ignored in this stub and the next one. In Unity,
        /// DontRequireReceiver stops the error that is logged when no object has the named method.
        /// </summary>
        public void SendMessage(string methodName, SendMessageOptions options) => Engine.SendMessage(this, methodName, null, false);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Engine.SendMessage(this, methodName, value, true);
        /// <summary>
        /// The options parameter is ignored here too, unlike Unity, where it decides whether a
        /// missing receiver logs an error.
        /// </summary>
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (var go in Engine.Tree(this).ToList()) if (go.activeInHierarchy) Engine.SendMessage(go, methodName, value, value != null);
        }

        /// <summary>An active object by name, or by path ("a/b", "/root/child").</summary>
        public static GameObject Find(string name) => Engine.FindActive(name);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// A tag that no object carries gives null here. Unity throws when the tag is not defined
        /// at all.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.LiveObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.LiveObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;
        internal bool needsFill;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go?.name; set { if (go != null) go.name = value; } }
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string t) => go.CompareTag(t);

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => go.TryGetComponent(out component);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => go.GetComponentsInParent<T>(includeInactive);

        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
        public void BroadcastMessage(string methodName, object value = null) => go.BroadcastMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && !destroyed && go != null && go.activeInHierarchy)
                    Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => isEnabled && go != null && go.activeInHierarchy;
        internal void SetEnabledSilently(bool v) => isEnabled = v;
    }
}
