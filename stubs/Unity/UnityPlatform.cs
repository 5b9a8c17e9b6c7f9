// Stand-in for Unity's platform services (Debug, Application, PlayerPrefs, Android's Java bridge, WWW), scenes and UI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Unity's LogType also has Assert and Exception; without them, exceptions logged through
    /// LogError arrive as Error.
    /// </summary>
    public enum LogType { Error, Warning, Log }

    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static class Debug
    {
        /// <summary>
        /// A null message throws here, whereas Unity logs it as Null.
        /// </summary>
        public static void Log(object message) => Write(message.ToString(), LogType.Log);
        public static void LogError(object message) => Write(message.ToString(), LogType.Error);
        public static void LogFormat(string format, params object[] args) => Write(string.Format(format, args), LogType.Log);
        public static void LogWarningFormat(string format, params object[] args) => Write(string.Format(format, args), LogType.Warning);
        public static void LogErrorFormat(string format, params object[] args) => Write(string.Format(format, args), LogType.Error);

        static void Write(string message, LogType type)
        {
            Console.WriteLine(type == LogType.Log ? message : type + ": " + message);
            Application.Raise(message, type);
        }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public enum SystemLanguage { English, Korean }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool isMobilePlatform => platform != RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// Only two values: any UI culture other than Korean reads as English, whereas Unity
        /// reports the device language from a much longer list.
        /// </summary>
        public static SystemLanguage systemLanguage =>
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ko" ? SystemLanguage.Korean : SystemLanguage.English;
        // As the player settings give it.
        public static string version => "1.0.0";
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "LogoScene");

        public static event LogCallback logMessageReceived;

        // No browser or store here: the address is logged.
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        internal static void Raise(string message, LogType type) => logMessageReceived?.Invoke(message, string.Empty, type);
    }

    // Kept in PlayerPrefs.json under persistentDataPath.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> prefs_;

        static string File_ => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string> Prefs => prefs_ ??= File.Exists(File_)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(File_)) : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue) => int.TryParse(GetString(key, null), out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => Prefs[key] = value.ToString();
        public static string GetString(string key, string defaultValue) => Prefs.TryGetValue(key, out string value) ? value : defaultValue;
        public static void SetString(string key, string value) => Prefs[key] = value;
        public static void DeleteKey(string key) => Prefs.Remove(key);

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(File_, JsonSerializer.Serialize(Prefs, new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    public delegate void AndroidJavaRunnable();

    // Every Java object here answers as the current activity and its launch intent, whose extras the host sets.
    public class AndroidJavaObject
    {
        public static readonly Dictionary<string, string> launchExtras = new Dictionary<string, string>();

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();

        public T Call<T>(string methodName, params object[] args) => (T)(methodName == "getIntent" ? new AndroidJavaObject()
            : methodName == "hasExtra" ? launchExtras.ContainsKey((string)args[0]) : (object)launchExtras.GetValueOrDefault((string)args[0]));
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }

    // Real HTTP; the setting UNITY_WWW_HOST, when set, takes the place of every address's scheme and host.
    public class WWW : IDisposable
    {
        static readonly HttpClient client_ = new HttpClient();
        volatile bool done_;
        string error_, text_;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, byte[] postData)
        {
            Uri address = new Uri(url);
            string host = Environment.GetEnvironmentVariable("UNITY_WWW_HOST");
            _ = Fetch(string.IsNullOrEmpty(host) ? address : new Uri(new Uri(host), address.PathAndQuery), postData);
        }

        public bool isDone => done_;
        public string error => done_ ? error_ : null;
        public string text => done_ ? text_ : string.Empty;

        async Task Fetch(Uri address, byte[] postData)
        {
            try
            {
                HttpResponseMessage response = postData == null
                    ? await client_.GetAsync(address) : await client_.PostAsync(address, new ByteArrayContent(postData));
                text_ = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                    error_ = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error_ = e.Message;
            }
            done_ = true;
        }

        public void Dispose() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene last loaded, by name or build index; the host ends the scene when it is set.
        public static string loadedScene { get; internal set; }

        /// <summary>
        /// Only records the name; nothing is unloaded or loaded, whereas Unity replaces the scene's
        /// objects on a later frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            loadedScene = sceneName;
            Debug.Log("LoadScene: " + sceneName);
        }

        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex.ToString());
    }
}

namespace UnityEngine.UI
{
    // Nothing is drawn: a new text is logged.
    public class Text : Component
    {
        string text_;

        public string text
        {
            get => text_;
            set => Debug.Log("[" + name + "] " + (text_ = value));
        }
    }

    public class Image : Component
    {
        public Color color = new Color { r = 1, g = 1, b = 1, a = 1 };
    }
}
