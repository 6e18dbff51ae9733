// Stand-in for Unity's Debug, Application, PlayerPrefs (a JSON file in Engine.DataPath) and ScreenCapture (records the path).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Engine.Record(message?.ToString() ?? "Null");
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Engine.Record("Warning: " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Engine.Record("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception e) => Engine.Record("Exception: " + e);
        public static void Assert(bool condition, object message = null) { if (!condition) LogError("Assertion failed " + message); }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20,
    }

    public static class Application
    {
        public static string version { get; set; } = "1.0.0";
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// These are fixed in this stub: isPlaying is always true and isEditor always false, where
        /// Unity reports the running state.
        /// </summary>
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        public static string persistentDataPath => Engine.DataPath;
        public static string dataPath => AppContext.BaseDirectory;
        public static string productName { get; set; } = "Game";
        /// <summary>
        /// This is settable here, with a default of Japanese, while Unity's systemLanguage is
        /// read-only and comes from the device.
        /// </summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;
        public static void OpenURL(string url) { Engine.Record("OpenURL " + url); Console.Error.WriteLine("OpenURL " + url); }
        /// <summary>
        /// Only recorded here; Unity's Quit ends the player.
        /// </summary>
        public static void Quit() => Engine.Record("Application.Quit");
    }

    public enum SystemLanguage { English = 10, Japanese = 22 }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string FilePath => Path.Combine(Engine.DataPath, "PlayerPrefs.json");

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, JsonElement>();
                if (File.Exists(FilePath))
                    values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) ?? values;
                return values;
            }
        }
        internal static void Reload() { values = null; }

        /// <summary>
        /// Each setter rewrites the whole file at once, where Unity keeps changes in memory until
        /// Save or quit.
        /// </summary>
        static void Set(string key, object v) { Values[key] = JsonSerializer.SerializeToElement(v); Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Values.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Engine.DataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    public static class ScreenCapture
    {
        /// <summary>
        /// No image is written here; only the file name is recorded.
        /// </summary>
        public static void CaptureScreenshot(string filename) => Engine.Record("CaptureScreenshot " + filename);
    }
}
