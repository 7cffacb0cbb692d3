// Stand-in for Unity's runtime services (UnityEngine.Application, Screen, Time, Input, PlayerPrefs,
// Debug, UnityException, AndroidJavaObject). The host sets the screen, the frame time and the keys
// down; settings live in memory, and logs go to the console.
using System.Collections.Generic;

namespace UnityEngine {

    public static class Application {
        public static string version { get; set; }

        public static event System.Action quitting;

        public static void Quit() {
            quitting?.Invoke();
        }
    }

    public static class Screen {
        public static int width { get; set; }
        public static int height { get; set; }
    }

    public static class Time {
        public static float deltaTime { get; set; }
    }

    public enum KeyCode { Escape }

    public static class Input {
        /// <summary>
        /// The keys that went down this frame: the host adds them before the frame and clears them
        /// after it.
        /// </summary>
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) {
            return keysDown.Contains(key);
        }
    }

    public static class PlayerPrefs {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) {
            ints[key] = value;
        }

        public static void DeleteAll() {
            ints.Clear();
        }
    }

    public static class Debug {
        public static void Log(object message) {
            System.Console.WriteLine(message);
        }

        public static void LogError(object message) {
            System.Console.WriteLine(message);
        }
    }

    public class UnityException : System.Exception {
        public UnityException(string message) : base(message) {
        }
    }

    /// <summary>
    /// With no JVM here, it wraps an object and calls its method of the same name.
    /// </summary>
    public class AndroidJavaObject {
        private readonly object target;

        public AndroidJavaObject(object target) {
            this.target = target;
        }

        public T Call<T>(string methodName, params object[] args) {
            return (T)Invoke(methodName, args);
        }

        public void Call(string methodName, params object[] args) {
            Invoke(methodName, args);
        }

        private object Invoke(string methodName, object[] args) {
            return target.GetType().GetMethod(methodName).Invoke(target, args);
        }
    }
}
