// Stand-in for the Unity engine (not rebuilt): the log, the screen, PlayerPrefs (kept in a plain-text
// file), Resources (the PNG files under Resources/ beside the program), audio, the phone's browser,
// a renderer stand-in (textures, materials, Graphics.Blit) and the Social platform slot.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
        public static float dpi = 440;
    }

    /// <summary>
    /// Saved settings, written through to a plain-text file, one "key TAB type TAB value" a line, so
    /// that they last from one start to the next.
    /// </summary>
    public static class PlayerPrefs
    {
        static string path = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        /// <summary>The file the settings are kept in; setting it reads that file.</summary>
        public static string FilePath
        {
            get { return path; }
            set { path = value; values = null; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(path)) return values;
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length != 3) continue;
                    if (parts[1] == "int") values[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                    else if (parts[1] == "float") values[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                    else values[parts[0]] = parts[2];
                }
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        static T Get<T>(string key, T defaultValue)
        {
            return Values.TryGetValue(key, out object value) && value is T t ? t : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                lines.Add(pair.Key + "\t" + type + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(path, lines);
        }
    }

    public class Sprite : Object { }

    /// <summary>Loads sprites from the PNG files under Resources/ beside the program.</summary>
    public static class Resources
    {
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        // A sprite is named by its path under Resources/, such as "01/01".
        static Sprite Read(string file, string name)
        {
            byte[] png = File.ReadAllBytes(file);
            if (png.Length < 8 || png[1] != 'P' || png[2] != 'N' || png[3] != 'G') return null;
            return new Sprite { name = name };
        }

        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(Root, path + ".png");
            return File.Exists(file) ? Read(file, path) as T : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> found = new List<T>();
            string folder = Path.Combine(Root, path);
            if (!Directory.Exists(folder)) return found.ToArray();
            string[] files = Directory.GetFiles(folder, "*.png");
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                if (Read(file, path + "/" + Path.GetFileNameWithoutExtension(file)) is T t) found.Add(t);
            }
            return found.ToArray();
        }
    }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool ignoreListenerVolume;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            float heard = volume * volumeScale * (ignoreListenerVolume ? 1 : AudioListener.volume);
            Console.WriteLine("[audio] plays " + clip.name + " at volume " + heard.ToString("0.##", CultureInfo.InvariantCulture));
        }
    }

    public static class Application
    {
        /// <summary>Stand-in for the phone's browser: prints the address it opens.</summary>
        public static void OpenURL(string url) { Console.WriteLine("[browser] opens " + url); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Texture : Object { }

    public class RenderTexture : Texture
    {
        /// <summary>What was drawn into this texture: a source through a material.</summary>
        public Texture blitSource;
        public Material blitMaterial;

        public RenderTexture(string name) { this.name = name; }
    }

    public class Shader : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Shader shader { get; }

        public Material(Shader shader) { this.shader = shader; }

        public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

        public Texture GetTexture(string propertyName)
        {
            return textures.TryGetValue(propertyName, out Texture texture) ? texture : null;
        }
    }

    public static class Graphics
    {
        /// <summary>Draws the source into the destination through the material (renderer stand-in).</summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
            dest.blitSource = source;
            dest.blitMaterial = mat;
        }
    }

    public static class Social
    {
        public static ISocialPlatform Active;
        public static ILocalUser localUser { get { return Active.localUser; } }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}
