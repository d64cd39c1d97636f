// Stand-in for the Unity engine (UnityEngine): renderers, particles, animator, curves, audio,
// camera, Application, Debug and PlayerPrefs. State only, no rendering or sound; the animator's
// clip runs over a length the host sets. Not Unity's code: written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class Gradient
    {
    }

    public class TrailRenderer : Component
    {
        public Gradient colorGradient;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool isPlaying;
        /// <summary>How many particles Emit has made, counted for the host.</summary>
        public int emitted;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop(bool withChildren = true)
        {
            isPlaying = false;
            if (withChildren)
            {
                foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>().Where(p => p != this))
                    child.isPlaying = false;
            }
        }

        public void Emit(int count)
        {
            emitted += count;
        }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    /// <summary>
    /// Plays one clip of clipLength seconds from when it is enabled or Play is called.
    /// </summary>
    public class Animator : Behaviour
    {
        public float clipLength = 1f;
        float time;

        void OnEnable()
        {
            time = 0f;
        }

        void Update()
        {
            time += Time.deltaTime;
        }

        public void Play(string stateName)
        {
            time = 0f;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { normalizedTime = time / clipLength };
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value, float inTangent = 0f, float outTangent = 0f)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        /// <summary>
        /// Hermite interpolation between the keys, held flat outside them.
        /// </summary>
        public float Evaluate(float time)
        {
            if (time <= keys[0].time)
                return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (time > keys[i].time)
                    continue;
                Keyframe k0 = keys[i - 1], k1 = keys[i];
                float dt = k1.time - k0.time;
                float s = (time - k0.time) / dt;
                float s2 = s * s, s3 = s2 * s;
                return (2 * s3 - 3 * s2 + 1) * k0.value + (s3 - 2 * s2 + s) * dt * k0.outTangent
                    + (-2 * s3 + 3 * s2) * k1.value + (s3 - s2) * dt * k1.inTangent;
            }
            return keys[keys.Length - 1].value;
        }
    }

    /// <summary>
    /// Plays nothing; remembers every clip it was asked to play. Pause has nothing to stop.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
        }

        public void Play()
        {
            played.Add(clip);
        }

        public void Pause()
        {
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// The first enabled camera tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get { return Host.behaviours.OfType<Camera>().FirstOrDefault(c => c.enabledState && c.gameObject.CompareTag("MainCamera")); }
        }

        /// <summary>
        /// Orthographic: the screen maps onto 2 x orthographicSize world units of height around the
        /// camera, the width following the screen's aspect.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                c.y + (position.y / Screen.height * 2f - 1f) * orthographicSize, c.z + position.z);
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>Set by the host.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
        /// <summary>The last address OpenURL was given; nothing is fetched.</summary>
        public static string openedURL;

        public static void OpenURL(string url)
        {
            openedURL = url;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Kept in memory for the life of the process.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) ? (int)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object v) ? (string)v : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }
}
