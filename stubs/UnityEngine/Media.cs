// Stand-in for the engine's audio, animation and rendering as plain state: sources play for their
// clip's length, animators and mixers record the calls made to them, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Audio timing runs off Time.unscaledTime, and the mixer keeps whatever values it is given.
    /// </summary>
    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length = 1f) { objectName = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, minDistance = 1f, maxDistance = 500f;
        public bool loop, ignoreListenerPause;
        bool playing;
        float startedAt;

        public void Play()
        {
            playing = clip != null;
            startedAt = Time.unscaledTime;
        }
        public void Stop() { playing = false; }
        /// <summary>
        /// Pitch and AudioListener.pause have no effect here and ignoreListenerPause is never read,
        /// while Unity pauses sources with the listener unless that flag is set.
        /// </summary>
        public bool isPlaying { get { return playing && isActiveAndEnabled && (loop || Time.unscaledTime - startedAt < clip.length); } }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    /// <summary>Records what the scripts ask of it, for the host to show.</summary>
    public class Animator : Behaviour
    {
        public readonly List<string> calls = new List<string>();
        public void SetBool(string name, bool value) { calls.Add("SetBool " + name + " " + value); }
        public void SetTrigger(string name) { calls.Add("SetTrigger " + name); }
        public void Play(string stateName) { calls.Add("Play " + stateName); }
    }

    public class Animation : Behaviour
    {
        public float length = 0.5f;
        public readonly List<string> calls = new List<string>();
        float until = -1f;
        public bool isPlaying { get { return Time.unscaledTime < until; } }
        public bool Play() { calls.Add("Play"); until = Time.unscaledTime + length; return true; }
        public void Stop() { calls.Add("Stop"); until = -1f; }
    }

    public class Flare : Object { }

    public class Light : Behaviour
    {
        public Flare flare;
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public class Camera : Behaviour { }
    public class FlareLayer : Behaviour { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component { }
    public class MeshRenderer : Renderer { }

    public static class DynamicGI
    {
        public static void SetEmissive(Renderer renderer, Color color) { }
    }

    public static class Gizmos
    {
        public static Matrix4x4 matrix { get; set; }
        public static Color color { get; set; }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Any name succeeds here, while Unity returns false for a parameter the mixer does not
        /// expose.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }

    public class AudioMixerSnapshot : Object
    {
        public readonly List<string> calls = new List<string>();
        public void TransitionTo(float timeToReach) { calls.Add("TransitionTo " + timeToReach); }
    }
}
