// Stands in for the Unity engine's input, time, log, animation, sound, contacts and UI text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Space, UpArrow, DownArrow, RightArrow, LeftArrow, A, D, S, W }

    /// <summary>The keys held this frame, set by Scene.RunFrame.</summary>
    public static class Input
    {
        internal static HashSet<KeyCode> held = new(), last = new();

        public static bool anyKey => held.Count > 0;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKey(string name) => GetKey(Enum.Parse<KeyCode>(name, true));
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    public static class Time
    {
        /// <summary>Every frame takes exactly the time that the target frame rate gives it.</summary>
        public static float deltaTime => 1f / Application.targetFrameRate;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Keeps its parameters; plays nothing.</summary>
    public class Animator : Component
    {
        readonly Dictionary<string, object> parameters = new();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
    }

    /// <summary>Keeps whether it plays; makes no sound.</summary>
    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject { get; }

        internal Collision(GameObject other) { gameObject = other; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = Color.white;
    }
}
