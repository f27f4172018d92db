// Stand-in for the Unity engine: the frame step that Unity's player loop does, with the clock,
// the keyboard, the quit and the scene loading that the scripts call. The start drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        // Half the width that an orthographic camera of size 5 sees at 16:9.
        const float View = 9f;
        internal const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<(GameObject owner, IEnumerator routine)> routines = new List<(GameObject, IEnumerator)>();
        // The scenes in the build, by name; each builds its objects.
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        // The live objects of the loaded scene.
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static string Scene;
        public static bool Quit;

        // Drops the scene's objects, builds the named scene and starts its scripts.
        public static void Load(string name)
        {
            Objects.Clear();
            SceneManager.next = null;
            Scene = name;
            Scenes[name]();
            SendAll(null);
        }

        // Plays one frame, with the key pressed in it, if any.
        public static void Step(KeyCode? key = null)
        {
            Input.down = key;
            SendAll("FixedUpdate");
            SendAll("Update");
            Time.time += Time.deltaTime;
            // Resumes each coroutine whose wait is over; one ends with its object.
            foreach (var r in routines.ToArray())
            {
                if (!Objects.Contains(r.owner) || (!(r.routine.Current is WaitForSeconds w) || Time.time >= w.until) && !r.routine.MoveNext())
                {
                    routines.Remove(r);
                }
            }
            // In place of the renderer: what a camera sees is told so.
            foreach (var camera in Objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Camera>()).Where(c => c != null).ToArray())
            {
                foreach (var o in Objects.ToArray())
                {
                    if (Objects.Contains(o) && o.activeSelf && o.GetComponent<Renderer>() != null
                        && Math.Abs(o.transform.position.x - camera.transform.position.x) <= View)
                    {
                        Camera.current = camera;
                        o.SendMessage("OnWillRenderObject");
                    }
                }
            }
            Camera.current = null;
            Input.down = null;
            if (SceneManager.next != null)
            {
                Load(SceneManager.next);
            }
        }

        // Sends the message to each live, active object, after its Start if that has not run yet.
        static void SendAll(string message)
        {
            foreach (var o in Objects.ToArray())
            {
                if (Objects.Contains(o) && o.activeSelf)
                {
                    if (!o.started)
                    {
                        o.started = true;
                        o.SendMessage("Start");
                    }
                    if (message != null)
                    {
                        o.SendMessage(message);
                    }
                }
            }
        }
    }

    public static class Time
    {
        // One fixed step, Unity's default.
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        Space,
        UpArrow,
        DownArrow
    }

    public static class Input
    {
        internal static KeyCode? down;

        public static bool GetKeyDown(KeyCode key)
        {
            return down == key;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.Quit = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float until;

        public WaitForSeconds(float seconds)
        {
            until = Time.time + seconds;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static string next;

        // Loads the scene at the end of the frame; a name that is not a scene of the build is an error.
        public static void LoadScene(string sceneName)
        {
            if (!Engine.Scenes.ContainsKey(sceneName))
            {
                throw new ArgumentException("Scene '" + sceneName + "' is not in the build");
            }
            next = sceneName;
        }
    }
}
