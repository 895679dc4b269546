// Stand-in for the phone: preferences kept in a file, the data folder, connectivity, memory,
// screen, opened URLs, quitting, the debug log and Play Games. Device-side effects print one
// line each, prefixed [device].
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Host knobs for the device, and the [device] lines.</summary>
    public static class Device
    {
        public static string DataPath = Path.Combine(Path.GetTempPath(), "game-data");
        public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int MemoryMB = 3072;
        public static string DeviceId = "device-0001";
        public static bool QuitRequested;
        /// <summary>Every [device] line so far, without the prefix.</summary>
        public static readonly List<string> Lines = new List<string>();

        public static void Print(string line)
        {
            Lines.Add(line);
            Console.WriteLine("[device] " + line);
        }

        internal static void Reset()
        {
            Lines.Clear();
            QuitRequested = false;
            Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Social.Reset();
            EtceteraAndroid.Reset();
            Ads.Banner.Reset();
            Ads.Interstitial.Reset();
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Points at Device.DataPath, a folder under the system temp folder by default, and creates
        /// it on every read, where Unity gives a folder of its own for each application.
        /// </summary>
        public static string persistentDataPath { get { Directory.CreateDirectory(Device.DataPath); return Device.DataPath; } }
        public static NetworkReachability internetReachability => Device.Reachability;
        public static int targetFrameRate { get; set; } = 60;
        /// <summary>
        /// Unity opens the address in the browser; this only prints an open url line.
        /// </summary>
        public static void OpenURL(string url) => Device.Print("open url: " + url);
        public static void Quit()
        {
            // Unity closes the player; this only sets QuitRequested and prints a line, and the
            // calling script keeps running.
            Device.QuitRequested = true;
            Device.Print("quit");
        }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        /// <summary>
        /// The value is only stored; setting it has no effect here.
        /// </summary>
        public static int sleepTimeout { get; set; }
    }

    public static class SystemInfo
    {
        public static int systemMemorySize => Device.MemoryMB;
        public static string deviceUniqueIdentifier => Device.DeviceId;
    }

    public static class Debug
    {
        /// <summary>
        /// The error goes to Engine.Reports and standard error rather than to the Unity console.
        /// </summary>
        public static void LogError(object message) => Engine.Report(message?.ToString());
    }

    /// <summary>Kept as JSON in a file under the data folder, written at each change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
        static string File => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        internal static void Reload()
        {
            values = System.IO.File.Exists(File)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File))
                : new Dictionary<string, JsonElement>();
        }

        static void Set(string key, object value)
        {
            values[key] = JsonSerializer.SerializeToElement(value);
            // The whole file is rewritten at every Set. Unity writes preferences on quit or at
            // PlayerPrefs.Save.
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values));
        }

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) =>
            values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) =>
            values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) =>
            values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
    }

    /// <summary>Play Games: what was reported, kept in memory and printed.</summary>
    public static class Social
    {
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        public static readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Scores[board] = score;
            Device.Print($"play games score {score} on {board}");
            callback?.Invoke(true);
        }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Achievements[achievementID] = progress;
            Device.Print($"play games achievement {achievementID} {progress}");
            callback?.Invoke(true);
        }
        public static void ShowLeaderboardUI()
        {
            Device.Print("play games leaderboards: " + string.Join(", ", Fmt(Scores)));
        }
        public static void ShowAchievementsUI()
        {
            Device.Print("play games achievements: " + string.Join(", ", Fmt(Achievements)));
        }
        static IEnumerable<string> Fmt<T>(Dictionary<string, T> d) { foreach (var kv in d) yield return kv.Key + "=" + kv.Value; }
        internal static void Reset() { Scores.Clear(); Achievements.Clear(); }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// The event data is ignored and nothing is sent anywhere; only the name is printed.
        /// </summary>
        public static void CustomEvent(string name, IDictionary<string, object> data = null) => Device.Print("analytics: " + name);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
