// Stand-in for Unity's assets and built-in components (Resources, PlayerPrefs, Debug, Camera,
// AudioSource, Animator, ParticleSystem, CircleCollider2D): no rendering, physics or sound, only what
// the game's scripts read and call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>A blank placeholder: there is no art here.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>A blank placeholder: there is no sound here.</summary>
    public class AudioClip : Object
    {
    }

    public static class Resources
    {
        /// <summary>
        /// A GameObject is a prefab the host registered under the path; a TextAsset is the file
        /// Resources/PATH.json or .txt beside the program; a Sprite or AudioClip a blank placeholder.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject)) return Engine.Prefab(path) as T;
            if (typeof(T) == typeof(Sprite)) return new Sprite { name = path } as T;
            if (typeof(T) == typeof(AudioClip)) return new AudioClip { name = path } as T;
            if (typeof(T) != typeof(TextAsset)) return null;
            foreach (string extension in new[] { ".json", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                if (File.Exists(file)) return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
            }
            return null;
        }

        public static Object Load(string path) => Load<GameObject>(path);
    }

    /// <summary>Strings kept in one JSON file; Save writes it.</summary>
    public static class PlayerPrefs
    {
        static string s_FilePath = "PlayerPrefs.json";
        static Dictionary<string, string> s_Values;

        /// <summary>Where the file is: the host or a test sets it. Setting it reads the file again.</summary>
        public static string FilePath
        {
            get => s_FilePath;
            set
            {
                s_FilePath = value;
                s_Values = null;
            }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                string json = File.Exists(s_FilePath) ? File.ReadAllText(s_FilePath) : "";
                return s_Values = json.Trim().Length == 0 ? new Dictionary<string, string>() : JsonSerializer.Deserialize<Dictionary<string, string>>(json);
            }
        }

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string value) ? value : defaultValue;

        public static void SetString(string key, string value) => Values[key] = value;

        public static void Save() => File.WriteAllText(s_FilePath, JsonSerializer.Serialize(Values));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogException(Exception exception) => Console.WriteLine(exception);
    }

    /// <summary>An orthographic camera looking down the z axis.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Color backgroundColor;

        public static Camera main => FindObjectOfType<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographicSize, halfWidth = orthographicSize * Screen.width / Screen.height;
            var local = new Vector3((position.x / Screen.width * 2 - 1) * halfWidth, (position.y / Screen.height * 2 - 1) * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    /// <summary>Plays nothing; it keeps its state, and logs each one-shot clip it is not muted for.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!mute) Debug.Log("Sound: " + clip.name);
        }
    }

    /// <summary>Plays no animation; its state lasts as long as the host says.</summary>
    public class Animator : Behaviour
    {
        public float stateLength = 1;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = stateLength };
    }

    public struct AnimatorStateInfo
    {
        public float length { get; internal set; }
    }

    /// <summary>Emits nothing.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;

        public void Play()
        {
        }
    }

    public class CircleCollider2D : Behaviour
    {
        public float radius = 0.5f;
    }
}
