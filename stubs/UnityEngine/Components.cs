// Stand-in for Unity's built-in components and services (UnityEngine): they keep their state; nothing is
// rendered, played, animated or simulated. Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class RuntimeAnimatorController : Object { }

    public class Camera : Behaviour
    {
        public DepthTextureMode depthTextureMode;
    }

    [Flags]
    public enum DepthTextureMode { None = 0, Depth = 1 }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed = 1;
        public RuntimeAnimatorController runtimeAnimatorController;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        /// <summary>
        /// The trigger stays true until it is set false, unlike Unity, which clears a trigger once
        /// a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => bools[name] = true;
    }

    public class Rigidbody : Component
    {
        // Unity's default force mode: a force acts for one fixed step (0.02 s) on a mass of 1. The frame moves the body.
        const float Step = 0.02f;
        public bool isKinematic;
        public Vector3 velocity;
        /// <summary>
        /// Applies even when isKinematic is true, unlike Unity, where forces do not move a
        /// kinematic body.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force * Step;

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (distance > explosionRadius) return;
            Vector3 direction = distance > 0 ? away / distance : Vector3.up;
            // Upward lift is added to the direction here; Unity instead lifts by moving the
            // explosion centre down by upwardsModifier.
            velocity += (direction + Vector3.up * upwardsModifier) * (explosionForce * (1 - distance / explosionRadius) * Step);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Collision
    {
        public GameObject gameObject { get; }
        /// <summary>Host only: the collision with the other object, sent as OnCollisionEnter.</summary>
        public Collision(GameObject other) { gameObject = other; }
    }

    public static class Physics
    {
        /// <summary>
        /// Measures to each collider's transform position, unlike Unity, which tests the collider's
        /// shape against the sphere.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            GameObject.InSceneActive.SelectMany(o => o.components.OfType<Collider>())
                .Where(c => c.enabled && Vector3.Distance(c.transform.position, position) <= radius).ToArray();

        /// <summary>
        /// Empty, so nothing is ignored; in Unity the pair stops colliding.
        /// </summary>
        public static void IgnoreCollision(Collider collider1, Collider collider2) { }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public float simulationSpeed = 1;
        public MainModule main => new MainModule(this);
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public float simulationSpeed { get => system.simulationSpeed; set => system.simulationSpeed = value; }
        }
    }

    public struct ParticleCollisionEvent { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class SkinnedMeshRenderer : Renderer { }

    public enum KeyCode { Escape, P, Space, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8 }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();

        public static bool anyKey => held.Count > 0;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);

        /// <summary>Host only: presses a key, or a button ("Fire1", "Fire2") by name.</summary>
        public static void Press(KeyCode key) => Press(key.ToString());
        public static void Press(string name)
        {
            if (held.Add(name)) down.Add(name);
        }

        /// <summary>Host only: releases a key or a button.</summary>
        public static void Release(KeyCode key) => Release(key.ToString());
        public static void Release(string name)
        {
            if (held.Remove(name)) up.Add(name);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Application
    {
        /// <summary>Host only: whether a script asked the application to quit.</summary>
        public static bool quitRequested;
        /// <summary>
        /// Only sets the flag; Unity closes the player.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
        public override string ToString() => $"{width} x {height} @ {refreshRate}Hz";
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed list of three, unlike Unity, which reports the monitor's modes.
        /// </summary>
        public static Resolution[] resolutions { get; } =
        {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
            new Resolution { width = 2560, height = 1440, refreshRate = 60 },
        };
        public static Resolution currentResolution { get; private set; } = resolutions[1];
        public static bool fullScreen = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            currentResolution = new Resolution { width = width, height = height, refreshRate = currentResolution.refreshRate };
            fullScreen = fullscreen;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory for the process only, unlike Unity, which saves prefs to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static void SetFloat(string key, float value) => floats[key] = value;

        public static void DeleteAll()
        {
            ints.Clear();
            floats.Clear();
        }
    }

    public static class RenderSettings
    {
        public static float fogEndDistance = 300;
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class AsyncOperation
    {
        internal readonly string sceneName;
        internal AsyncOperation(string sceneName) { this.sceneName = sceneName; }
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    /// <summary>
    /// The type is ignored, so nothing is added; Unity adds the required component along with the
    /// script.
    /// </summary>
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<string> buildOrder = new List<string>();
        static Scene active;

        /// <summary>Raised when a scene is loaded: the host builds that scene's objects here.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Indexes follow the order in which scenes were first loaded by name, not Unity's build
        /// settings.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => LoadScene(buildOrder[sceneBuildIndex]);

        public static void LoadScene(string sceneName)
        {
            // Loads at once within the call, unlike Unity, which completes LoadScene in the next
            // frame.
            Engine.Clear();
            if (!buildOrder.Contains(sceneName)) buildOrder.Add(sceneName);
            active = new Scene { name = sceneName, buildIndex = buildOrder.IndexOf(sceneName) };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            Engine.WakeAll();
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.loading = new AsyncOperation(sceneName);
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;
        [NonSerialized] bool hasDestination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
            return true;
        }

        internal void Move(float deltaTime)
        {
            if (!hasDestination) return;
            Vector3 toTarget = destination - transform.position;
            float step = speed * deltaTime, distance = toTarget.magnitude;
            // Moves in a straight line at full speed with no navmesh, path or acceleration, unlike
            // Unity's agent.
            transform.position = distance <= step ? destination : transform.position + toTarget * (step / distance);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class Slider : Behaviour
    {
        float current;
        public float minValue, maxValue = 1;
        public float value { get => current; set => current = Math.Clamp(value, minValue, maxValue); }
    }

    public class Dropdown : Behaviour
    {
        public class OptionData
        {
            public string text;
        }

        public List<OptionData> options = new List<OptionData>();
        public int value;
        public void ClearOptions() => options.Clear();
        public void AddOptions(List<string> newOptions) => options.AddRange(newOptions.Select(o => new OptionData { text = o }));
        public void RefreshShownValue() { }
    }
}
