// Stand-in for the rest of the Unity engine that the game calls (UnityEngine and
// UnityEngine.SceneManagement): Time, Debug, PlayerPrefs (in memory), Resources (the host's prefabs,
// blank art named by its path), Screen, Camera, Canvas, Animator, Light, renderers, audio, Gizmos,
// scene loading and the inspector attributes. Output goes to standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = 1f / 60;
            deltaTime = unscaledDeltaTime * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1;
            time = deltaTime = unscaledDeltaTime = 0;
            frameCount = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        /// <summary>Every saved key and value, for the host to print.</summary>
        public static IReadOnlyDictionary<string, object> All => values;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>A prefab the host registered under the path (null if none), or blank art named by the path.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue(path, out var asset))
            {
                if (typeof(T) != typeof(GameObject)) asset = (Object)Activator.CreateInstance(typeof(T));
                else if (Engine.prefabs.TryGetValue(path, out var build))
                    asset = new GameObject(path.Substring(path.LastIndexOf('/') + 1), build);
                else return null;
                asset.name ??= path;
                loaded[path] = asset;
            }
            return asset as T;
        }
    }

    public class Sprite : Object { }
    public class Material : Object { }
    public class AudioClip : Object { }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class Renderer : Component { public Material material; }
    public class SkinnedMeshRenderer : Renderer { }
    public class Light : Behaviour { }
    public class Canvas : Behaviour { public int sortingOrder; }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>Pixels from the bottom left of the screen; z is the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            var f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);
            return new Vector3(Screen.width / 2f + p.x * f / p.z, Screen.height / 2f + p.y * f / p.z, p.z);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        public static int StringToHash(string name) => name.GetHashCode();
        public void SetInteger(int id, int value) => parameters[id] = value;
        public int GetInteger(string name) => parameters.TryGetValue(StringToHash(name), out var v) && v is int i ? i : 0;
        public void SetBool(string name, bool value) => parameters[StringToHash(name)] = value;
        /// <summary>A trigger stays set here: nothing plays the animations that would use it up.</summary>
        public void SetTrigger(string name) => SetBool(name, true);
        public bool GetBool(string name) => parameters.TryGetValue(StringToHash(name), out var v) && v is bool b && b;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public void Play() => Debug.Log($"[Audio] {clip?.name} volume {volume}{(loop ? " loop" : "")}");
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
        /// <summary>What was drawn, as the editor's scene view would show it.</summary>
        public static readonly List<(Color color, Vector3 center, Vector3 size)> WireCubes = new List<(Color, Vector3, Vector3)>();
        public static void DrawWireCube(Vector3 center, Vector3 size) => WireCubes.Add((color, center, size));
    }

    public class AsyncOperation
    {
        internal string sceneName;
        public bool allowSceneActivation = true;
        /// <summary>The load itself is instant here: progress holds at 0.9 until the scene may activate.</summary>
        public float progress => 0.9f;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Swaps the scene at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName) =>
            Engine.loading = new AsyncOperation { sceneName = sceneName };

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
