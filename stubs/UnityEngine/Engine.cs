// Stand-in for the Unity engine (not Unity's code): time, logging, stored preferences, audio,
// rendering and physics types, as far as the game's scripts use them. Nothing is drawn or
// simulated: values are kept, and sounds and effects print what they are asked.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, timeScale = 1f;
        public static int frameCount;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class SystemInfo
    {
        /// <summary>The device's graphics memory in MB; the host may set it.</summary>
        public static int graphicsMemorySize = 1024;
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) { level = index; Debug.Log("[Quality] level " + index); }
        public static int GetQualityLevel() { return level; }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;
        public void Play() { isPlaying = true; Debug.Log("[Audio] " + name + " plays " + clip); }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { Debug.Log("[Audio] " + name + " plays " + oneShot); }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class Camera : Behaviour { }
    public class Texture : Object { }
    public class Sprite : Object { }
    public class Material : Object { public Texture mainTexture; }
    public class Renderer : Component { public bool enabled = true; }

    public class Animator : Behaviour
    {
        public void SetTrigger(string trigger) { Debug.Log("[Animator] " + name + " " + trigger); }
    }

    public class CanvasGroup : Component { public float alpha = 1f; }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        /// <summary>
        /// Only sets isPlaying and prints, unlike Unity, which emits particles.
        /// </summary>
        public void Play() { isPlaying = true; Debug.Log("[Effect] " + name + " plays"); }
        public void Stop() { isPlaying = false; }
    }

    public class Collider : Component { }

    public struct ContactPoint { public Vector3 point; }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
        /// <summary>
        /// The single contact point is the other object's position, unlike Unity, where contacts
        /// come from the physics simulation.
        /// </summary>
        public Collision(GameObject other) { gameObject = other; contacts = new[] { new ContactPoint { point = other.transform.position } }; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic, useGravity = true;
        /// <summary>
        /// Only prints and leaves velocity unchanged, unlike Unity, where the force changes the
        /// body's motion.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) { Debug.Log("[Physics] " + name + " pushed " + force); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Loop.PendingScene = sceneName; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public float fillAmount = 1f;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace TMPro
{
    /// <summary>InGameUIHandler imports this namespace and uses nothing in it.</summary>
    public class TextMeshProUGUI : UnityEngine.UI.Text { }
}
