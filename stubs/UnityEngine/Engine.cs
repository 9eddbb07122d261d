// Stand-in for the Unity engine (which can't run here): the frame loop that the host drives, with
// game time, coroutines, scene loading, input, the screen, saved preferences and random numbers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: it builds the scenes and runs the frames.</summary>
    public static class Engine
    {
        /// <summary>Builds the named scene's objects; set by the host. A name it doesn't build leaves the scene empty.</summary>
        public static Action<string> BuildScene;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject target, float at)> destroys = new List<(GameObject, float)>();
        static readonly List<Routine> routines = new List<Routine>();

        /// <summary>The scene's active objects.</summary>
        public static IEnumerable<GameObject> Scene => objects.Where(o => o.activeInHierarchy);

        /// <summary>Keeps an object out of play, as a prefab that scripts copy.</summary>
        public static void KeepAsTemplate(GameObject template) => objects.Remove(template);

        /// <summary>Runs one frame of the given real length with the player's touches and keys.</summary>
        public static void Frame(float seconds, Touch[] touches = null, params KeyCode[] keys)
        {
            Input.touches = touches ?? new Touch[0];
            Input.previousKeys = Input.keys;
            Input.keys = keys;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var body in Scene.Select(o => o.rigidbody).Where(b => b && !b.isKinematic).ToArray())
                body.Step(Time.deltaTime);
            foreach (var behaviour in Behaviours().Where(b => b.started))
                Call(behaviour, "Update");
            foreach (var routine in routines.ToArray())
                if (!routine.owner || routine.Due)
                    routine.Step();
            foreach (var behaviour in Behaviours().Where(b => b.started))
                Call(behaviour, "OnGUI");
            foreach (var due in destroys.Where(d => d.at <= Time.time).ToArray())
            {
                destroys.Remove(due);
                Remove(due.target);
            }
        }

        internal static void Remove(GameObject target)
        {
            target.destroyed = true;
            objects.Remove(target);
        }

        static MonoBehaviour[] Behaviours() => Scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        static void Call(MonoBehaviour behaviour, string method)
        {
            if (!behaviour || !behaviour.gameObject.activeInHierarchy)
                return;
            try
            {
                behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(behaviour, null);
            }
            catch (Exception e)
            {
                Report(behaviour, method, e);
            }
        }

        static void Report(MonoBehaviour behaviour, string method, Exception e) =>
            Console.WriteLine($"error in {behaviour.GetType().Name}.{method}: {e.GetBaseException().Message}");

        internal class Routine
        {
            internal readonly MonoBehaviour owner;
            readonly IEnumerator body;
            float resumeAt;
            int frame;

            internal Routine(MonoBehaviour owner, IEnumerator body)
            {
                this.owner = owner;
                this.body = body;
            }

            /// <summary>Resumed in a later frame, once its WaitForSeconds has passed in game time.</summary>
            internal bool Due => Time.frameCount > frame && Time.time >= resumeAt;

            internal void Step()
            {
                routines.Remove(this);
                try
                {
                    if (!owner || !body.MoveNext())
                        return;
                }
                catch (Exception e)
                {
                    Report(owner, "coroutine", e);
                    return;
                }
                resumeAt = Time.time + (body.Current is WaitForSeconds wait ? wait.seconds : 0);
                frame = Time.frameCount;
                routines.Add(this);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>Game time: real time scaled by timeScale, so 0 freezes it.</summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        internal static int frameCount;
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; }

        /// <summary>Destroys the scene's objects and has the host build the named scene.</summary>
        public static void LoadLevel(string name)
        {
            foreach (var o in Engine.objects.ToArray())
                Engine.Remove(o);
            GUI.shown.Clear();
            loadedLevelName = name;
            Console.WriteLine("scene: " + name);
            Engine.BuildScene?.Invoke(name);
        }

        /// <summary>Prints the address; nothing is opened here.</summary>
        public static void OpenURL(string url) => Console.WriteLine("open URL: " + url);
    }

    public enum KeyCode { Escape }

    public struct Touch
    {
        /// <summary>In screen pixels, origin bottom left.</summary>
        public Vector2 position;
    }

    /// <summary>Holds what the host gives for the current frame.</summary>
    public static class Input
    {
        public static Touch[] touches { get; internal set; } = new Touch[0];
        internal static KeyCode[] keys = new KeyCode[0], previousKeys = new KeyCode[0];

        public static bool GetKey(KeyCode key) => Array.IndexOf(keys, key) >= 0;

        /// <summary>True only in the frame that the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) => GetKey(key) && Array.IndexOf(previousKeys, key) < 0;
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 800;
    }

    /// <summary>Kept for the run; an unset key reads 0.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0f;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>Leaves the upper bound out, also when the bounds are reversed: Range(-2, -10) gives -9 to -2.</summary>
        public static int Range(int min, int max) => min <= max ? source.Next(min, max) : max + 1 + source.Next(min - max);

        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    }
}
