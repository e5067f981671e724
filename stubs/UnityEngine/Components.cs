// Stand-in for the Unity engine's built-in components (Renderer, Collider, Camera, Animation,
// ParticleSystem, TextMesh) and the Android bridge. Nothing is drawn or simulated: animations
// finish at once (but the roll gauge's sweep, which the game reads as it plays), and the Android
// classes, which only the Android branches reach, do nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public Material[] materials = new Material[0];
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public struct RaycastHit
    {
        public Collider collider;
        /// <summary>
        /// Always the collider's transform, unlike Unity, which gives the transform of the hit
        /// collider's Rigidbody where it has one.
        /// </summary>
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Rigidbody : Component
    {
        public void AddForce(Vector3 force) { }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60.0f;
        public RenderTexture targetTexture;

        // The first active camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject root in SceneRunner.roots.ToArray())
                {
                    foreach (Camera c in root.GetComponentsInChildren<Camera>())
                    {
                        if (c.enabled && c.tag == "MainCamera") return c;
                    }
                }
                return null;
            }
        }
    }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip = new AnimationClip();
        public float speed = 1.0f;
        public WrapMode wrapMode;
        public float length { get { return clip == null ? 0 : clip.length; } }

        float time_set;
        internal float played_at = -1;     // the game time it plays from; -1: stopped

        // runs on while the clip plays
        public float time
        {
            get { return played_at < 0 ? time_set : time_set + (Time.time - played_at) * speed; }
            set { time_set = value; if (played_at >= 0) played_at = Time.time; }
        }
    }

    // Clips play in no time: isPlaying is false at once (a played state's time runs on all the same).
    // As in Unity, an object that is not active plays nothing.
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationClip clip = new AnimationClip();
        public WrapMode wrapMode;
        public bool playAutomatically = true;
        public bool isPlaying { get { return false; } }

        // the missing art's clips that last: the game reads the roll gauge's sweep as it plays
        static readonly Dictionary<string, float> art_lengths = new Dictionary<string, float> { { "dice_guage_a001", 1.0f } };

        // a blank placeholder has the clips that the code names, as the missing prefab would have had them
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                float length;
                art_lengths.TryGetValue(name, out length);
                if (!states.TryGetValue(name, out s) && gameObject.placeholder) AddClip(new AnimationClip { length = length }, name);
                states.TryGetValue(name, out s);
                return s;
            }
        }

        public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }
        public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { name = newName, clip = clip }; }
        public bool Play() { return true; }
        public bool Play(string animation)
        {
            AnimationState s;
            if (!states.TryGetValue(animation, out s) || !gameObject.activeInHierarchy) return false;
            if (s.played_at < 0) { s.time = 0; s.played_at = Time.time; }
            return true;
        }
        public void CrossFade(string animation) { }
        public AnimationState PlayQueued(string animation) { return this[animation]; }
        public void Stop() { foreach (AnimationState s in states.Values) { s.played_at = -1; s.time = 0; } }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public T GetStatic<T>(string fieldName) { return default(T); }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
