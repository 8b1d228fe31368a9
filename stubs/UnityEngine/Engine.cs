// Stand-in for the Unity engine: time, input, preferences, scenes, coroutines and the frame loop
// that the start runs, in the order of ../shared/design.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second here; in Unity it is the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
    }

    public enum KeyCode { Escape, Mouse0 }

    public static class Input
    {
        // The start adds a click (Mouse0) or a key here; it holds for the next frame.
        public static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static bool GetMouseButtonDown(int button) => button == 0 && pressed.Contains(KeyCode.Mouse0);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    public static class PlayerPrefs
    {
        // Lines of key=value in the working directory, so the values survive a restart.
        const string path = "PlayerPrefs.txt";

        static Dictionary<string, int> Load()
        {
            var lines = File.Exists(path) ? File.ReadAllLines(path) : new string[0];
            return lines.Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
        }

        public static int GetInt(string key, int defaultValue = 0) => Load().TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            var prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Screen
    {
        /// <summary>
        /// Setting it has no effect here; in Unity it switches the player between fullscreen and
        /// windowed.
        /// </summary>
        public static bool fullScreen;
    }

    public static class Application
    {
        // Read by the start, which ends when it is set.
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
        }

        public static List<GameObject> live = new List<GameObject>();
        public static int active, pending = -1;
        internal static bool building;
        static double time;
        static List<Routine> routines = new List<Routine>();

        internal static IEnumerable<GameObject> Found() => live.Where(g => !g.destroyed);

        static List<MonoBehaviour> Behaviours() => Found().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        public static void Frame()
        {
            if (pending >= 0)
            {
                live.Clear();
                routines.Clear();
                active = pending;
                pending = -1;
                building = true;
                SceneManager.scenes[active].build();
                building = false;
                foreach (var go in live.ToList()) Awake(go);
            }
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                if (Call(b, "Start") is IEnumerator body) StartCoroutine(b, body);
            }
            foreach (var b in Behaviours().Where(b => b.started)) Call(b, "Update");
            foreach (var r in routines.ToList())
            {
                if (time >= r.resumeAt - 1e-6 && !r.owner.gameObject.destroyed) Step(r);
            }
            // Every overlapping pair of boxes gets OnCollisionStay2D on each frame, with no
            // Rigidbody2D needed and no OnCollisionEnter2D or OnCollisionExit2D, unlike Unity's 2D
            // physics.
            var bodies = Found().Where(g => g.GetComponent<BoxCollider2D>() != null).ToList();
            for (int i = 0; i < bodies.Count; i++)
            {
                for (int j = i + 1; j < bodies.Count; j++)
                {
                    if (Overlap(bodies[i], bodies[j]))
                    {
                        Touch(bodies[i], bodies[j]);
                        Touch(bodies[j], bodies[i]);
                    }
                }
            }
            live.RemoveAll(g => g.destroyed);
            routines.RemoveAll(r => r.owner.gameObject.destroyed);
            time += Time.deltaTime;
            Input.pressed.Clear();
        }

        static bool Overlap(GameObject a, GameObject b)
        {
            Vector2 sa = a.GetComponent<BoxCollider2D>().size, sb = b.GetComponent<BoxCollider2D>().size;
            Vector3 pa = a.transform.position, pb = b.transform.position;
            return Math.Abs(pa.x - pb.x) < (sa.x + sb.x) / 2 && Math.Abs(pa.y - pb.y) < (sa.y + sb.y) / 2;
        }

        static void Touch(GameObject self, GameObject other)
        {
            var collision = new Collision2D { collider = other.GetComponent<BoxCollider2D>(), gameObject = other };
            foreach (var b in self.components.OfType<MonoBehaviour>()) Call(b, "OnCollisionStay2D", collision);
        }

        internal static void Awake(GameObject go)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>()) Call(b, "Awake");
        }

        // Calls a behaviour's own method by name, as Unity does; an exception is printed and the
        // frame goes on.
        internal static object Call(MonoBehaviour b, string method, params object[] args)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || b.gameObject.destroyed) return null;
            try
            {
                return m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Report(b, e.InnerException);
                return null;
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            try
            {
                if (r.body.MoveNext())
                {
                    // A yielded WaitForEndOfFrame resumes on the next frame here, while Unity
                    // resumes it at the end of the same frame.
                    r.resumeAt = time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
                    return;
                }
            }
            catch (Exception e)
            {
                Report(r.owner, e);
            }
            routines.Remove(r);
        }

        static void Report(MonoBehaviour b, Exception e)
        {
            Console.Error.WriteLine(e.GetType().Name + " in " + b.GetType().Name + ": " + e.Message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        // The scenes in build order, registered by the start.
        public static List<(string name, Action build)> scenes = new List<(string name, Action build)>();

        /// <summary>
        /// An unknown name gives index -1, which loads nothing and reports nothing, while Unity
        /// logs an error.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.pending = scenes.FindIndex(s => s.name == sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.active, name = scenes[Engine.active].name };
    }
}
