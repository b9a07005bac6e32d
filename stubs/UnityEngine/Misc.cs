// Stands in for the small Unity classes src uses: Debug, Application, PlayerPrefs, Camera, audio, animation, physics, assets.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.WriteLine("error: " + message);
        }

        public static void LogException(Exception exception)
        {
            LogError(exception);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Settable here, unlike Unity, where persistentDataPath is read-only and is chosen by the
        /// platform.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "data");
    }

    public static class PlayerPrefs
    {
        private static JObject data;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        private static JObject Data
        {
            get
            {
                if (data == null)
                {
                    data = File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();
                }
                return data;
            }
        }

        internal static void ClearCache()
        {
            data = null;
        }

        public static string GetString(string key)
        {
            var v = Data[key];
            return v != null ? (string)v : "";
        }

        public static void SetString(string key, string value)
        {
            Data[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, Data.ToString());
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            // Returns the first enabled Camera on an active object, ignoring tags, unlike Unity,
            // which returns the first enabled camera tagged MainCamera.
            get { return PlayerLoop.FindAll<Camera>().Find(c => c.enabled); }
        }
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
        }

        public void Play()
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Animator : Behaviour
    {
        public float speed;

        public void SetInteger(string name, int value)
        {
        }

        public void SetTrigger(string name)
        {
        }

        public void ResetTrigger(string name)
        {
        }
    }

    public class Animation : Behaviour
    {
        public List<string> clips = new List<string>();
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                if (!clips.Contains(name))
                {
                    return null;
                }
                if (!states.TryGetValue(name, out var state))
                {
                    states[name] = state = new AnimationState();
                }
                return state;
            }
        }

        public bool Play()
        {
            // Plays nothing and only reports whether any clip name is listed, whereas Unity plays
            // the default clip and returns false when there is none.
            return clips.Count > 0;
        }

        public void Sample()
        {
        }
    }

    public class AnimationState
    {
        public float time;
        public bool enabled;
    }

    public class Collider : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius;
        public float height;
    }

    public class Rigidbody : Component
    {
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public struct Ray
    {
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            // Never hits anything, unlike Unity, which tests the ray against scene colliders and
            // fills hitInfo on a hit.
            return false;
        }
    }

    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public struct LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            // Gives -1 for every name, whereas Unity returns -1 only for layer names that are not
            // defined.
            return -1;
        }
    }

    public class AsyncOperation
    {
        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            completed(this);
        }
    }
}
