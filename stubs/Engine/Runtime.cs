// Stand-in for the Unity engine's runtime services: Time, Input, Screen, Application, SystemInfo,
// QualitySettings, Debug and PlayerPrefs (kept in a file under Application.persistentDataPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal const float Step = 1f / 60f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale = 1f;
        internal static void Advance()
        {
            // Each frame adds a fixed 1/60 s times timeScale, unlike Unity, where deltaTime
            // follows the real time the frame took.
            deltaTime = Step * timeScale;
            time += deltaTime;
        }
        internal static void Reset() { time = 0; deltaTime = 0; timeScale = 1f; }
    }

    public enum KeyCode { None = 0, Space = 32, A = 97, D = 100 }

    public static class Input
    {
        internal static HashSet<KeyCode> released = new HashSet<KeyCode>(), releasedThisFrame = new HashSet<KeyCode>();
        public static int touchCount { get; internal set; }
        public static bool GetKeyUp(KeyCode key) => releasedThisFrame.Contains(key);
        internal static void BeginFrame() { releasedThisFrame = released; released = new HashSet<KeyCode>(); }
        internal static void EndFrame() { releasedThisFrame.Clear(); }
        internal static void Reset() { released.Clear(); releasedThisFrame.Clear(); touchCount = 0; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1080 by 1920 and can be assigned, unlike Unity, where these
        /// read-only values give the real screen.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public enum SystemLanguage { English = 10, Russian = 30, Unknown = 42 }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string version => "1.0";
        public static string identifier => "com.DefaultCompany.Game";
        /// <summary>
        /// Only Russian or English can come out here, while Unity reports many other languages of
        /// the device.
        /// </summary>
        public static SystemLanguage systemLanguage =>
            System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English;
        // The saved-progress folder; UNITY_PERSISTENT_DATA_PATH points it elsewhere.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DefaultCompany", "Game");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static string temporaryCachePath
        {
            get { string path = Path.Combine(persistentDataPath, "cache"); Directory.CreateDirectory(path); return path; }
        }
        // The phone's browser or store app is a host program: the address is printed.
        public static readonly List<string> openedUrls = new List<string>();
        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
            Console.WriteLine("Application.OpenURL: " + url);
        }
    }

    public static class SystemInfo
    {
        // The phone's user-given name; UNITY_DEVICE_NAME sets it (else the host's name).
        public static string deviceName => Environment.GetEnvironmentVariable("UNITY_DEVICE_NAME") is string name && name.Length > 0 ? name : Environment.MachineName;
        public static string deviceModel => "Host " + Environment.OSVersion.Platform;
    }

    public static class QualitySettings
    {
        public static string[] names => new[] { "Low", "Medium", "High" };
    }

    public static class Debug
    {
        // UNITY_DEVELOPMENT_BUILD=1 asks for a development build.
        public static bool isDebugBuild => Environment.GetEnvironmentVariable("UNITY_DEVELOPMENT_BUILD") == "1";
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null && loadedFrom == FilePath) return values;
                loadedFrom = FilePath;
                values = new Dictionary<string, string>();
                if (File.Exists(loadedFrom))
                    foreach (var line in File.ReadAllLines(loadedFrom))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                    }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            // Every set writes the whole file at once, unlike Unity, which keeps changes in memory
            // until Save is called or the application quits.
            Values[key] = value;
            Save();
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Values.TryGetValue(key, out var v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void DeleteAll() { Values.Clear(); Save(); }
        internal static void Reset() { values = null; loadedFrom = null; }
    }
}
