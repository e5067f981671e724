// Stand-in for the Unity engine (UnityEngine.GameObject): components, active state, messages, Find.
// A blank placeholder (a prefab whose art is missing) makes a child that the code looks up by name,
// and adds a component that the code asks for, as the missing prefab would have carried it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active_self = true;
        internal bool placeholder;
        internal bool in_scene;
        Transform own_transform;

        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool add_to_scene)
        {
            this.name = name;
            own_transform = new Transform();
            own_transform.owner = this;
            components.Add(own_transform);
            if (add_to_scene) SceneRunner.add_root(this);
        }

        internal static GameObject make_placeholder(string name)
        {
            GameObject go = new GameObject(name, false);
            go.placeholder = true;
            return go;
        }

        public Transform transform { get { return own_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active_self; } }
        public bool activeInHierarchy { get { return in_scene && active_self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public void SetActive(bool value)
        {
            if (active_self == value) return;
            if (!value) SceneRunner.deactivate_tree(this);
            active_self = value;
            if (value) awaken_tree();
        }

        // Awake and OnEnable, in order, for what has just become active.
        internal void awaken_tree()
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null || b.destroyed) continue;
                if (!b.awoken) { b.awoken = true; SceneRunner.call(b, "Awake"); }
                if (b.enabled && !b.enable_called && activeInHierarchy) SceneRunner.set_enabled_state(b, true);
            }
            foreach (Transform child in transform.children.ToArray()) child.gameObject.awaken_tree();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            c.added();
            Behaviour b = c as Behaviour;
            if (b != null && activeInHierarchy)
            {
                b.awoken = true;
                SceneRunner.call(b, "Awake");
                if (b.enabled && !b.destroyed && activeInHierarchy) SceneRunner.set_enabled_state(b, true);
            }
            return c;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            }
            // NGUI widgets carry box colliders
            if (placeholder && type == typeof(Collider)) return AddComponent(typeof(BoxCollider));
            // On a placeholder, any concrete component asked for is made and added, where Unity's
            // GetComponent returns null when it is absent.
            if (placeholder && !type.IsAbstract && !type.IsInterface && typeof(Component).IsAssignableFrom(type)) return AddComponent(type);
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed) found.Add((T)c);
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T[] found = GetComponentsInChildren<T>(false);
            if (found.Length > 0) return found[0];
            // With nothing found below, a placeholder gets the component added to itself, where
            // Unity's GetComponentInChildren returns null.
            return placeholder ? GetComponent<T>() : null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            List<T> found = new List<T>();
            collect(found, includeInactive);
            return found.ToArray();
        }

        void collect<T>(List<T> found, bool include_inactive) where T : Component
        {
            if (!include_inactive && !active_self) return;
            found.AddRange(GetComponents<T>());
            foreach (Transform child in transform.children) child.gameObject.collect(found, include_inactive);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.destroyed) continue;
                MethodInfo m = SceneRunner.find_method(b.GetType(), methodName, value);
                if (m == null) continue;
                received = true;
                SceneRunner.invoke(b, m, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        // By name among the active objects, or by path from a root ("A/B/C").
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject root in SceneRunner.roots.ToArray())
            {
                if (!root.activeInHierarchy) continue;
                if (parts.Length > 1)
                {
                    if (root.name != parts[0]) continue;
                    Transform t = root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    continue;
                }
                GameObject found = root.find_active(name);
                if (found != null) return found;
            }
            return null;
        }

        GameObject find_active(string wanted)
        {
            if (!activeInHierarchy) return null;
            if (name == wanted) return this;
            foreach (Transform child in transform.children)
            {
                GameObject found = child.gameObject.find_active(wanted);
                if (found != null) return found;
            }
            return null;
        }

        internal void remove_component(Component c)
        {
            components.Remove(c);
        }

        internal GameObject clone_tree(Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(name, parent == null);
            copy.active_self = active_self;
            copy.placeholder = placeholder;
            copy.tag = tag;
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.copy_from(transform);
            if (parent != null) copy.transform.attach(parent);
            foreach (Component c in components)
            {
                if (c is Transform || c.destroyed) continue;
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.owner = copy;
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in transform.children) child.gameObject.clone_tree(copy.transform, map);
            return copy;
        }

        internal override void destroy_now()
        {
            if (destroyed) return;
            if (activeInHierarchy) SceneRunner.deactivate_tree(this);
            foreach (Transform child in transform.children.ToArray()) child.gameObject.destroy_now();
            foreach (Component c in components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.awoken) SceneRunner.call(b, "OnDestroy");
                c.destroyed = true;
            }
            destroyed = true;
            transform.detach();
            SceneRunner.roots.Remove(this);
        }
    }
}
