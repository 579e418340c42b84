// Stand-in for Unity (not Unity): clock, input, stored settings, application, log, resources,
// sound and the waits a coroutine yields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        R
    }

    /// <summary>Reads what the host holds: keys and buttons by name (value 1) and axes with their value.</summary>
    public static class Input
    {
        public static readonly Dictionary<string, float> held = new Dictionary<string, float>();

        public static bool GetKey(string name) => held.ContainsKey(name);
        public static bool GetKey(KeyCode key) => GetKey(key.ToString().ToLowerInvariant());
        public static bool GetButton(string buttonName) => held.ContainsKey(buttonName);
        public static float GetAxis(string axisName) => held.TryGetValue(axisName, out float value) ? value : 0;
    }

    /// <summary>Kept in memory for the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key) => values.TryGetValue(key, out string value) ? value : string.Empty;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
        public static void Save()
        {
        }
    }

    public static class Application
    {
        public static string dataPath = Directory.GetCurrentDirectory();

        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Reads WAV files from the Resources folder beside the program.</summary>
    public static class Resources
    {
        static string Folder(string path) => Path.Combine(AppContext.BaseDirectory, "Resources", path);

        public static Object Load(string path)
        {
            string file = Folder(path) + ".wav";
            return File.Exists(file) ? AudioClip.Read(file) : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return Directory.GetFiles(Folder(path), "*.wav").OrderBy(f => f).Select(AudioClip.Read).OfType<T>().ToArray();
        }
    }

    public class AudioClip : Object
    {
        public float length;

        /// <summary>The length is the data chunk's size over the bytes a second, both from the header.</summary>
        internal static AudioClip Read(string file)
        {
            byte[] wav = File.ReadAllBytes(file);
            return new AudioClip { name = Path.GetFileNameWithoutExtension(file), length = (float)BitConverter.ToInt32(wav, 40) / BitConverter.ToInt32(wav, 28) };
        }
    }

    /// <summary>Prints the clip's name when it plays; it plays for the clip's length.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        float playedAt = float.NegativeInfinity;

        public bool isPlaying => clip != null && Time.time < playedAt + clip.length;

        public void Play()
        {
            playedAt = Time.time;
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public class YieldInstruction
    {
        internal virtual bool Waiting => false;
    }

    public class WaitForSeconds : YieldInstruction
    {
        readonly float until;

        public WaitForSeconds(float seconds)
        {
            until = Time.time + seconds;
        }

        internal override bool Waiting => Time.time < until;
    }

    /// <summary>The same simulated clock as WaitForSeconds.</summary>
    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float time) : base(time)
        {
        }
    }

    public class WaitUntil : YieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        internal override bool Waiting => !predicate();
    }
}
