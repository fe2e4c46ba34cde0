// Stand-in for Unity's assets and scene components (the engine can't be had here): PlayerPrefs
// kept in a file, Resources (the real text files under Resources/, blank placeholders for missing
// prefabs and art), Camera, Light, ParticleSystem, renderers, Animation and AudioSource, which
// keep the state the game sets. Called members only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store store;
        private static string path;

        /// <summary>The file the prefs are kept in: $PLAYERPREFS_PATH, else playerprefs.json in the working directory.</summary>
        public static string FilePath
        {
            get { return path ?? (path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.json"); }
            set { path = value; store = null; }
        }

        private static Store Data
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                return store;
            }
        }

        public static bool HasKey(string key) { return Data.Ints.ContainsKey(key) || Data.Strings.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { int v; return Data.Ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { string v; return Data.Strings.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Data.Strings.Remove(key); Data.Ints[key] = value; }
        public static void SetString(string key, string value) { Data.Ints.Remove(key); Data.Strings[key] = value; }
        public static void DeleteKey(string key) { Data.Ints.Remove(key); Data.Strings.Remove(key); }

        /// <summary>Writes the prefs to their file (the engine does so when the app quits).</summary>
        public static void Save()
        {
            if (store != null) File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Material : Object
    {
        public int renderQueue;
        internal readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
        public void SetTexture(string propertyName, Texture2D texture) { textures[propertyName] = texture; }
    }

    public class Texture2D : Object { }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>
        /// A text asset is read from Resources/&lt;path&gt;.json (or .txt) beside the program; a GameObject,
        /// material or texture, whose art isn't here, is a blank placeholder, the same one for a path.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            Object o;
            if (loaded.TryGetValue(typeof(T).Name + ":" + path, out o)) return (T)o;
            if (typeof(T) == typeof(TextAsset))
            {
                string file = null;
                foreach (var ext in new[] { ".json", ".txt", ".bytes" })
                {
                    string f = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (File.Exists(f)) { file = f; break; }
                }
                if (file == null) return null;
                o = new TextAsset { name = System.IO.Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            else if (typeof(T) == typeof(GameObject))
                o = new GameObject(System.IO.Path.GetFileName(path), false) { isPlaceholder = true };
            else
                o = (T)Activator.CreateInstance(typeof(T), true);
            o.name = System.IO.Path.GetFileName(path);
            loaded[typeof(T).Name + ":" + path] = o;
            return (T)o;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;

        /// <summary>The enabled camera on an object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in GameObject.SceneObjects())
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                        foreach (var c in go.components) if (c is Camera cam && cam.enabled) return cam;
                return null;
            }
        }

        /// <summary>An orthographic view: the screen's height spans twice orthographicSize world units around the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, p.z);
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Renderer : Component
    {
        private Material mat;
        public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
    }

    /// <summary>A model's animation clips; a placeholder model has none.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        internal readonly List<AnimationState> states = new List<AnimationState>();
        public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
    }

    public class AudioClip : Object { }

    /// <summary>Plays nothing: it keeps what it was told to play, so the sound switches can be seen.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>The clips played once, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void Play() { isPlaying = true; }
        public void PlayOneShot(AudioClip oneShot, float volumeScale) { if (!mute) played.Add(oneShot); }
    }
}
