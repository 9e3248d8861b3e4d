// Stand-in for the Unity engine's services and built-in components that the game calls: time, logging, application,
// screen, player prefs, resources, scenes, cameras, canvases, audio, colliders and physics queries, rigidbodies,
// animators, renderers, Social (a sign-in service: nobody is signed in) and the navigation mesh agents.
// Nothing is drawn or heard, and there is no physics simulation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public static class Time {
        internal static bool inFrame;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float seconds) {
            frameCount++;
            unscaledDeltaTime = seconds;
            unscaledTime += seconds;
            deltaTime = seconds * timeScale;
            time += deltaTime;
        }

        internal static void Reset() {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
            inFrame = false;
        }
    }

    public static class Debug {
        // Every message logged, as (type, text): "Log", "Warning" or "Error".
        public static readonly List<(string type, string text)> messages = new List<(string, string)>();

        public static void Log(object message) => messages.Add(("Log", message?.ToString()));

        public static void LogWarning(object message) {
            messages.Add(("Warning", message?.ToString()));
            Console.Error.WriteLine("Warning: " + message);
        }

        public static void LogError(object message) {
            messages.Add(("Error", message?.ToString()));
            Console.Error.WriteLine("Error: " + message);
        }
    }

    public static class Application {
        public static int targetFrameRate = -1;

        public static string persistentDataPath {
            get {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Path.GetTempPath(), "unity-persistent-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class SleepTimeout {
        public const int NeverSleep = -1;
    }

    public static class Screen {
        public static int width = 1080, height = 1920, sleepTimeout;

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate = 0) {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class PlayerPrefs {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public static void SetString(string key, string value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out string value) ? value : "";
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Resources {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // Host side: puts an asset where Resources.Load looks for it.
        public static void Register(string path, Object asset) => assets[path] = asset;

        // A sound that nothing registered is a blank clip named after its path: the game's sound art is missing.
        public static Object Load(string path, Type type) {
            if (!assets.TryGetValue(path, out Object asset) && type == typeof(AudioClip)) {
                assets[path] = asset = new AudioClip { name = path };
            }
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
    }

    public static class Social {
        // What the game reported, as (achievement id, progress).
        public static readonly List<(string id, double progress)> reported = new List<(string, double)>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
            reported.Add((achievementID, progress));
            callback?.Invoke(false);
        }
    }

    public sealed class Camera : Behaviour {
        public float fieldOfView = 60f;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public sealed class Canvas : Behaviour { }

    public sealed class CanvasGroup : Component {
        public float alpha = 1f;
        public bool interactable = true;
    }

    public sealed class AudioClip : Object { }

    public static class AudioListener {
        public static float volume = 1f;
    }

    public sealed class AudioSource : Behaviour {
        private float level = 1f;
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        // The last clip that PlayOneShot played (host side).
        public AudioClip lastOneShot;

        public float volume { get => this.level; set => this.level = Mathf.Clamp01(value); }
        public bool isPlaying { get; private set; }
        public void Play() => this.isPlaying = this.clip != null;
        public void Stop() => this.isPlaying = false;
        public void Pause() => this.isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => this.lastOneShot = clip;
    }

    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public class Collider : Component {
        public bool enabled = true, isTrigger;
    }

    public sealed class SphereCollider : Collider {
        public float radius = 0.5f;
    }

    public sealed class BoxCollider : Collider { }

    public static class Physics {
        // The enabled colliders of active objects whose centre lies within the radius (plus a sphere collider's own radius).
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = ~0,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Object.FindObjectsOfType<Collider>().Where(c => c.enabled && !(c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore)
                && Vector3.Distance(position, c.transform.position) <= radius + ((c as SphereCollider)?.radius ?? 0f)).ToArray();
    }

    public sealed class Rigidbody : Component {
        public void MovePosition(Vector3 position) => this.transform.position = position;
    }

    public sealed class Animator : Behaviour {
        // There is no animation here.
        public void SetTrigger(string name) { }
    }

    public sealed class Material : Object { }

    public class Texture : Object { }

    public sealed class Sprite : Object { }

    public class Renderer : Component {
        public bool enabled = true;
        public Material material;
    }

    public sealed class SkinnedMeshRenderer : Renderer { }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name;
    }

    public static class SceneManager {
        internal static string activeScene = "";

        // The load happens at the end of the frame, or before the next one when asked for between frames: see Host.
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = activeScene };
    }
}

namespace UnityEngine.AI {
    public sealed class NavMeshAgent : Behaviour {
        public float speed = 3.5f;
        public Vector3 destination;
        private bool hasPath;

        public bool Warp(Vector3 newPosition) {
            this.transform.position = newPosition;
            this.hasPath = false;
            return true;
        }

        public bool SetDestination(Vector3 target) {
            this.destination = target;
            return this.hasPath = true;
        }

        // Walks straight toward the destination: there is no navigation mesh here.
        private void Update() {
            if (this.hasPath) {
                this.transform.position = Vector3.MoveTowards(this.transform.position, this.destination, this.speed * Time.deltaTime);
            }
        }
    }

    public sealed class NavMeshObstacle : Behaviour {
        public bool carving = true;
    }
}
