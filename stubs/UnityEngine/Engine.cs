// Stand-in for the Unity engine, which cannot run here: only the members that src/ and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only null counts as false here; Unity's conversion is also false for a destroyed object.
        /// </summary>
        public static implicit operator bool(Object o) => o is not null;

        // Visible objects only, as in Unity.
        public static T[] FindObjectsOfType<T>() where T : Object => PlayerLoop.objects.Where(o => o.activeInHierarchy).OfType<T>().ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class GameObject : Object
    {
        // Hiding a parent hides its children too.
        public GameObject parent;
        public bool activeSelf { get; private set; } = true;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            PlayerLoop.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here; unlike Unity, no OnEnable or OnDisable is called.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => GetComponents<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        /// <summary>
        /// Unity calls Awake at once when a component is added to an active object; here Awake and
        /// Start run only when PlayerLoop loads a scene.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => FindObjectsOfType<GameObject>().FirstOrDefault(o => o.name == name);
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Step(routine);

        public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            PlayerLoop.Send(this, methodName);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
        internal string sceneName;
    }

    public static class Time
    {
        // One frame is a fixed eighth of a second, so that game time adds up exactly.
        public const float unscaledDeltaTime = 0.125f;
        public static float timeScale = 1;
        public static float time;
        public static float deltaTime => unscaledDeltaTime * timeScale;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        // Set by the start for one frame.
        public static KeyCode held;

        public static bool GetKey(KeyCode key) => key == held;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();

        // No browser here: the address is printed.
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    // Kept in a file in the working directory, read and written on every call.
    public static class PlayerPrefs
    {
        const string path = "playerprefs.txt";

        static Dictionary<string, float> Load() => File.Exists(path)
            ? File.ReadLines(path).Select(line => line.Split('=')).ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture))
            : new Dictionary<string, float>();

        public static bool HasKey(string key) => Load().ContainsKey(key);

        public static float GetFloat(string key) => Load().GetValueOrDefault(key);

        public static int GetInt(string key) => (int)GetFloat(key);

        public static void SetFloat(string key, float value)
        {
            var prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture)));
        }

        public static void SetInt(string key, int value) => SetFloat(key, value);

        public static void DeleteAll() => File.Delete(path);
    }

    public class AudioSource : Component
    {
        public float volume = 1;

        // No sound device here: the sound is printed.
        public void Play() => Console.WriteLine("sound " + name + " plays at volume " + volume);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
    }

    // A straight line between two keys, holding the nearest key's value outside them.
    public class AnimationCurve
    {
        float timeStart, valueStart, timeEnd, valueEnd;

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve { timeStart = timeStart, valueStart = valueStart, timeEnd = timeEnd, valueEnd = valueEnd };

        public float Evaluate(float time) => valueStart + (valueEnd - valueStart) * Math.Clamp((time - timeStart) / (timeEnd - timeStart), 0f, 1f);
    }
}
