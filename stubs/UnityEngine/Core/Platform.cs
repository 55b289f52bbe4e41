// Stand-in for UnityEngine's Time, Input, Screen, Application, Debug and their enums. The host sets
// what Unity would read from the device (screen size, language, network, the data folder).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
        }

        internal static void Reset()
        {
            deltaTime = 0;
            time = 0;
            realtimeSinceStartup = 0;
            timeScale = 1f;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> Pressed = new HashSet<KeyCode>();
        internal static Touch[] Current = new Touch[0];

        public static Touch[] touches
        {
            get { return Current; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Pressed.Contains(key);
        }

        internal static void Clear()
        {
            Pressed.Clear();
            Current = new Touch[0];
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here so the host can choose a size; in Unity, width and height are read-only
        /// and change only through SetResolution.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static float dpi { get; set; }

        internal static void Reset()
        {
            width = 1920;
            height = 1080;
            dpi = 0;
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch,
        English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic,
        Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese,
        Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception,
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        private static string _persistentDataPath;

        /// <summary>Set by the host; the folder is made when it is set.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (_persistentDataPath == null)
                {
                    // With no path set, this falls back to a folder under the system temp folder
                    // and creates it; Unity's persistentDataPath has no setter.
                    persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-persistent-data");
                }
                return _persistentDataPath;
            }
            set
            {
                Directory.CreateDirectory(value);
                _persistentDataPath = value;
            }
        }

        /// <summary>
        /// Settable here, as is systemLanguage; Unity gives no setter for either.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        public static string loadedLevelName
        {
            get { return Engine.SceneName; }
        }

        public static void OpenURL(string url)
        {
            // Only prints the address, where Unity would open it in a browser or another handler.
            Engine.Print("[OpenURL] " + url);
        }

        public static void Quit()
        {
            // Only sets a flag on Engine, where a Unity player closes the application.
            Engine.QuitRequested = true;
        }

        internal static void Log(string message, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(message, stackTrace, type);
        }

        internal static void Reset()
        {
            logMessageReceived = null;
            _persistentDataPath = null;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            systemLanguage = SystemLanguage.English;
        }
    }

    public static class Debug
    {
        private static void Write(string prefix, string message, LogType type, string stackTrace = "")
        {
            Engine.Print(prefix + message);
            Application.Log(message, stackTrace, type);
        }

        public static void Log(object message)
        {
            Write("[Debug] ", message?.ToString(), LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write("[Warning] ", message?.ToString(), LogType.Warning);
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            LogWarning(string.Format(format, args));
        }

        public static void LogError(object message)
        {
            Write("[Error] ", message?.ToString(), LogType.Error);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            LogError(string.Format(format, args));
        }

        public static void LogException(Exception exception)
        {
            Engine.LogException(exception.ToString());
            Write("[Exception] ", exception.GetType().Name + ": " + exception.Message, LogType.Exception, exception.StackTrace ?? "");
        }
    }
}
