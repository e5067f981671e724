// Stand-in for the Unity engine (UnityEngine.Object, Component, Behaviour): engine objects, their
// destroyed state (== null once destroyed, as in Unity), Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Engine objects compare equal to null once destroyed. Instantiate clones a whole GameObject
    /// tree and fills a map from each original to its copy. It then copies serialised fields,
    /// remapping references through that map, before the copies wake. Destroy hands objects to the
    /// runner, while DestroyImmediate marks them at once.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string object_name;

        public virtual string name { get { return object_name; } set { object_name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool a_null = ReferenceEquals(a, null) || a.destroyed;
            bool b_null = ReferenceEquals(b, null) || b.destroyed;
            if (a_null || b_null) return a_null && b_null;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        // A deep copy: a GameObject with its children and its components' fields, references inside the copy remapped.
        public static Object Instantiate(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            if (source == null)
            {
                Component c = original as Component;
                if (c == null) return (Object)original.MemberwiseClone();
                source = c.gameObject;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = source.clone_tree(null, map);
            foreach (KeyValuePair<object, object> made in map)
            {
                Component component = made.Value as Component;
                if (component != null) remap_fields((Component)made.Key, component, map);
            }
            copy.name = source.name + "(Clone)";
            copy.awaken_tree();
            return original is Component ? (Object)map[original] : copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object made = Instantiate(original);
            // A cloned component is not a GameObject, so its new object keeps the copied position
            // and rotation, unlike Unity, which places the clone's object there.
            GameObject go = made as GameObject;
            if (go != null)
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
            }
            return made;
        }

        // As Unity's serialisation: public and [SerializeField] fields are copied, references into the copy remapped.
        static void remap_fields(Component source, Component component, Dictionary<object, object> map)
        {
            for (Type t = component.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
                    f.SetValue(component, remap(f.GetValue(source), map));
                }
            }
        }

        static object remap(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value == null) return null;
            if (map.TryGetValue(value, out mapped)) return mapped;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; ++i) copy.SetValue(remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value) copy.Add(remap(item, map));
                return copy;
            }
            // Anything else that is not mapped, such as a plain class instance, is shared by
            // reference with the original, where Unity's serialisation gives the copy its own
            // instance of a serialisable class.
            return value;
        }

        // The first active component of that type in the scene.
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject root in SceneRunner.roots.ToArray())
            {
                if (!root.activeInHierarchy) continue;
                foreach (Component c in root.GetComponentsInChildren<Component>())
                {
                    if (type.IsInstanceOfType(c)) return c;
                }
            }
            return null;
        }

        public static void Destroy(Object obj)
        {
            if (obj != null) SceneRunner.destroy_later(obj);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj != null) SceneRunner.destroy_after(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj != null) obj.destroy_now();
        }

        internal virtual void destroy_now()
        {
            destroyed = true;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }

        // Right after AddComponent, active or not: what a component brings with it.
        internal virtual void added() { }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public Renderer renderer { get { return owner.renderer; } }
        public Collider collider { get { return owner.collider; } }
        public Animation animation { get { return owner.animation; } }
        public Rigidbody rigidbody { get { return owner.GetComponent<Rigidbody>(); } }

        public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T[] GetComponents<T>() where T : Component { return owner.GetComponents<T>(); }

        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }

        internal override void destroy_now()
        {
            if (destroyed) return;
            Behaviour b = this as Behaviour;
            if (b != null) b.on_removed();
            destroyed = true;
            if (owner != null) owner.remove_component(this);
        }
    }

    public class Behaviour : Component
    {
        bool is_enabled = true;
        internal bool awoken;
        internal bool started;
        internal bool enable_called;

        public bool enabled
        {
            get { return is_enabled; }
            set
            {
                if (is_enabled == value) return;
                is_enabled = value;
                if (owner != null && owner.activeInHierarchy && awoken) SceneRunner.set_enabled_state(this, value);
            }
        }

        internal virtual void on_removed()
        {
            if (enable_called) SceneRunner.set_enabled_state(this, false);
            if (awoken) SceneRunner.call(this, "OnDestroy");
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
