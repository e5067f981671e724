// Stand-in for the Unity engine's services (Application, Time, Debug, Screen, Input, PlayerPrefs,
// Random, Handheld, GUI) and its enums. Application.platform is the editor: the scripts' editor
// branches are the ones that run here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum KeyCode { None = 0, Escape = 27, RightArrow = 275, LeftArrow = 276 }
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }

        // The device's network; the host may take it away.
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static bool quit_requested { get; internal set; }

        // As in Unity 4, the level is loaded at the end of the frame.
        public static void LoadLevel(string name) { SceneRunner.request_level(name); }
        public static void Quit() { quit_requested = true; }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        internal static int frameCount { get; private set; }

        internal static void advance(float step)
        {
            deltaTime = step;
            time += step;
            ++frameCount;
        }

        internal static void reset()
        {
            time = 0;
            deltaTime = 0;
            frameCount = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    // Keys and mouse buttons that the host presses for one frame.
    public static class Input
    {
        internal static HashSet<KeyCode> keys_down = new HashSet<KeyCode>();
        static int pressed_frame = -1;
        static int touched_frame = -1;

        // a tap: the mouse button is down on the next frame
        public static void press_mouse()
        {
            touched_frame = Time.frameCount + 1;
        }

        public static void press_key(KeyCode key)
        {
            keys_down.Clear();
            keys_down.Add(key);
            pressed_frame = Time.frameCount + 1;
        }

        public static bool GetKeyDown(KeyCode key) { return Time.frameCount == pressed_frame && keys_down.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Time.frameCount == touched_frame; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void Save() { }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    // The device: no screen, no motor.
    public static class Handheld
    {
        public static void Vibrate() { }
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { }
    }

    // Immediate-mode GUI: nothing is drawn, so nothing is pressed.
    public static class GUI
    {
        public static bool Button(Rect position, string text) { return false; }
    }
}
