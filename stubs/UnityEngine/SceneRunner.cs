// Stand-in for the Unity engine's player loop (no Unity API of its own): the scene's root objects,
// scene loading, and the frame (Start, Update, coroutines, LateUpdate, end of frame, Invoke, Destroy)
// on a fixed time step, without sleeping. The host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Static state shared by all objects: the root list, running coroutines, timers and the
    /// destroy queue. Each frame advances the clock, runs the host hook and due timers, then calls
    /// Start and Update on behaviours gathered once before Start, so one made during Start waits a
    /// frame. It then resumes coroutines, calls LateUpdate on started behaviours, resumes
    /// end-of-frame waits, destroys what was queued and only then loads a requested level.
    /// </summary>
    public static class SceneRunner
    {
        public const float FRAME_STEP = 1.0f / 30.0f;

        internal static List<GameObject> roots = new List<GameObject>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();
        static List<Object> to_destroy = new List<Object>();
        static Dictionary<string, MethodInfo> method_cache = new Dictionary<string, MethodInfo>();
        static string pending_level;

        // Builds the named scene's root objects; the host sets it.
        public static Action<string> scene_builder;

        // Runs at the start of every frame (the host's servers).
        public static Action on_frame;
        public static string loaded_level { get; private set; }

        public static IList<GameObject> root_objects { get { return roots.AsReadOnly(); } }

        // Everything is dropped: a new run of the game.
        public static void reset()
        {
            foreach (GameObject root in roots.ToArray()) root.destroy_now();
            roots.Clear();
            coroutines.Clear();
            timers.Clear();
            to_destroy.Clear();
            pending_level = null;
            loaded_level = null;
            Time.reset();
        }

        public static void load_level(string name)
        {
            foreach (GameObject root in roots.ToArray()) root.destroy_now();
            loaded_level = name;
            if (scene_builder != null) scene_builder(name);
        }

        internal static void request_level(string name) { pending_level = name; }

        internal static void add_root(GameObject go)
        {
            if (!roots.Contains(go)) roots.Add(go);
            go.in_scene = true;
        }

        public static void run_frames(int count)
        {
            for (int i = 0; i < count; ++i) frame();
        }

        public static void run_seconds(float seconds)
        {
            run_frames(Mathf.CeilToInt(seconds / FRAME_STEP - 1e-4f));
        }

        public static void frame()
        {
            Time.advance(FRAME_STEP);
            if (on_frame != null) on_frame();
            run_timers();
            List<MonoBehaviour> live = active_behaviours();
            foreach (MonoBehaviour b in live)
            {
                if (!b.started && is_live(b)) { b.started = true; call(b, "Start"); }
            }
            // No FixedUpdate or OnGUI is ever called, unlike Unity.
            foreach (MonoBehaviour b in live) if (is_live(b)) call(b, "Update");
            resume(false);
            foreach (MonoBehaviour b in active_behaviours()) if (b.started && is_live(b)) call(b, "LateUpdate");
            resume(true);
            foreach (Object o in to_destroy.ToArray()) o.destroy_now();
            to_destroy.Clear();
            if (pending_level != null)
            {
                string level = pending_level;
                pending_level = null;
                load_level(level);
            }
        }

        static bool is_live(Behaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> active_behaviours()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray()) collect(root, found);
            return found;
        }

        static void collect(GameObject go, List<MonoBehaviour> found)
        {
            if (!go.active_self || go.destroyed) return;
            foreach (Component c in go.components)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.enabled) found.Add(b);
            }
            foreach (Transform child in go.transform.children) collect(child.gameObject, found);
        }

        static void run_timers()
        {
            for (int i = 0; i < timers.Count; )
            {
                if (timers[i].Key > Time.time + 1e-5f) { ++i; continue; }
                Action a = timers[i].Value;
                timers.RemoveAt(i);
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal static void start(Coroutine c)
        {
            c.step();
            if (!c.done) coroutines.Add(c);
        }

        static void resume(bool end_of_frame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || !coroutines.Contains(c)) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (c.ready(end_of_frame)) c.step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void stop_coroutines(MonoBehaviour owner, string method_name)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == owner && (method_name == null || c.method_name == method_name)) c.done = true;
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void add_invoke(MonoBehaviour owner, string method_name, float time)
        {
            MethodInfo m = find_method(owner.GetType(), method_name, null);
            timers.Add(new KeyValuePair<float, Action>(Time.time + time, new InvokeAction(owner, m).run));
        }

        class InvokeAction
        {
            internal MonoBehaviour owner;
            MethodInfo method;
            internal InvokeAction(MonoBehaviour owner, MethodInfo method) { this.owner = owner; this.method = method; }
            internal void run() { if (!owner.destroyed && method != null) invoke(owner, method, null); }
        }

        internal static void destroy_later(Object o)
        {
            if (!to_destroy.Contains(o)) to_destroy.Add(o);
        }

        internal static void destroy_after(Object o, float t)
        {
            timers.Add(new KeyValuePair<float, Action>(Time.time + t, () => destroy_later(o)));
        }

        // OnDisable for every enabled behaviour of a tree that is going inactive; its coroutines stop.
        internal static void deactivate_tree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.enable_called) set_enabled_state(b, false);
            }
            foreach (Transform child in go.transform.children.ToArray()) deactivate_tree(child.gameObject);
        }

        internal static void set_enabled_state(Behaviour b, bool enabled)
        {
            b.enable_called = enabled;
            // Disabling a behaviour stops its coroutines here, unlike Unity, which keeps them
            // running until the object is deactivated or the behaviour destroyed.
            if (!enabled && b is MonoBehaviour) stop_coroutines((MonoBehaviour)b, null);
            call(b, enabled ? "OnEnable" : "OnDisable");
        }

        internal static void call(Behaviour b, string method_name)
        {
            MethodInfo m = find_method(b.GetType(), method_name, null);
            if (m != null) invoke(b, m, null);
        }

        // A method that returns an IEnumerator (Start, a message) runs as a coroutine, as in Unity.
        internal static object invoke(object target, MethodInfo m, object value)
        {
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { value });
                if (result is IEnumerator && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        // The method of that name, of any visibility, declared on the type or a base, taking nothing or one value.
        internal static MethodInfo find_method(Type type, string name, object value)
        {
            string key = type.FullName + ":" + name + ":" + (value == null ? "" : value.GetType().FullName);
            MethodInfo found;
            if (method_cache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 || (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))))
                    {
                        found = m;
                        if (ps.Length == 1 || value == null) break;
                    }
                }
            }
            method_cache[key] = found;
            return found;
        }
    }
}
