// A stand-in for the Unity engine: audio, animator and camera state (nothing is heard or drawn).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A named blank.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>Every clip this source has played once over the others, in order.</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        bool paused;

        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = false; paused = false; }
        public void Pause() { paused = paused || isPlaying; isPlaying = false; }
        /// <summary>Plays on only what Pause stopped.</summary>
        public void UnPause() { isPlaying = paused; paused = false; }
        public void PlayOneShot(AudioClip oneShot) => oneShots.Add(oneShot);
    }

    public class Animator : Component
    {
        public float speed = 1;
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => parameters[name] = value;

        /// <summary>A trigger stays set, as no controller consumes it here.</summary>
        public void SetTrigger(string name) => parameters[name] = true;

        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;

        public static Camera main =>
            Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
    }
}
