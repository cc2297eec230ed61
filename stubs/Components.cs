// Stand-in of the Unity engine (no Unity here): cameras, sound, animation and rendering as plain
// state; the speaker and the animator print what they do.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// No projection: every screen point gives the ray along the camera's forward.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position, transform.forward);
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools.TryGetValue(name, out bool old);
            if (old != value)
            {
                bools[name] = value;
                Console.WriteLine("anim: " + gameObject.name + " " + name + "=" + (value ? "true" : "false"));
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Speak(clip);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip shot)
        {
            Speak(shot);
        }

        void Speak(AudioClip sound)
        {
            if (!mute)
            {
                Console.WriteLine("sound: " + sound?.name);
            }
        }
    }

    public class Material : Object
    {
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Canvas : Behaviour
    {
    }

    /// <summary>
    /// No motion is simulated and there is no gravity.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;

        public void AddForce(Vector3 force)
        {
        }
    }
}
