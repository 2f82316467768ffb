// Stand-in of the Unity engine's API (services, assets, audio, animation, attributes), for running this client without Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("ERROR " + message); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        internal static float time;
    }

    public enum KeyCode { Return = 13 }

    public static class Input
    {
        /// <summary>
        /// Always false, so no key is ever down; Unity reports a key pressed this frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return false; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen { public static int sleepTimeout; }

    public static class Application
    {
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class PlayerPrefs
    {
        public static string FilePath = "PlayerPrefs.txt";
        static Dictionary<string, string> Values()
        {
            return File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => Uri.UnescapeDataString(p[0]), p => Uri.UnescapeDataString(p[1])) : new Dictionary<string, string>();
        }
        static void Save(Dictionary<string, string> values)
        {
            File.WriteAllLines(FilePath, values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }
        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        public static string GetString(string key) { return Values().TryGetValue(key, out string value) ? value : ""; }
        /// <summary>
        /// The file is read and rewritten on every set; Unity keeps prefs in memory and writes them
        /// on quit or on PlayerPrefs.Save.
        /// </summary>
        public static void SetString(string key, string value) { var values = Values(); values[key] = value; Save(values); }
        public static void DeleteAll() { File.Delete(FilePath); }
    }

    public static class Resources
    {
        /// <summary>
        /// Reads plain files from the working directory and gives only TextAssets, or null; Unity
        /// loads any kind of asset from the build's Resources folders.
        /// </summary>
        public static Object Load(string path)
        {
            string file = new[] { path, path + ".xml", path + ".txt", Path.Combine("Resources", path + ".xml"), Path.Combine("Resources", path + ".txt") }.FirstOrDefault(File.Exists);
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
        }
    }

    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Sprite : Object
    {
        Texture2D spriteTexture;
        public Texture2D texture { get { return spriteTexture ?? (spriteTexture = new Texture2D { name = name }); } }
    }

    public class AudioSource : Behaviour
    {
        public int playCount;
        public void Play() { playCount++; }
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly List<string> triggers = new List<string>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts = true;
        public float alpha = 1f;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { public readonly float height; public SpaceAttribute() : this(8f) { } public SpaceAttribute(float height) { this.height = height; } }
}
