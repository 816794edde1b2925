// Stand-in for Unity's runtime services: Time, Debug, Input, PlayerPrefs (in memory), Screen, Application,
// SceneManager, Social (no user signed in), yield instructions and script attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Logs.Add(message?.ToString());
            Console.WriteLine(message);
        }
        /// <summary>
        /// This sends the text through Log with an "Error: " prefix, whereas Unity logs errors as
        /// their own log type without altering the text.
        /// </summary>
        public static void LogError(object message) => Log("Error: " + message);
        public static void LogException(Exception e)
        {
            Host.Exceptions.Add(e);
            Log("Exception: " + e);
        }
    }

    public sealed class Gizmos
    {
        public static Color color { get; set; }
        /// <summary>
        /// This draws nothing, whereas in Unity it draws a wire sphere in the editor's Scene view.
        /// </summary>
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Screen
    {
        /// <summary>
        /// These are settable here, whereas in Unity Screen.width and height are read-only and
        /// report the actual display size.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public static class Application
    {
        /// <summary>
        /// OpenURL and Quit only log here, whereas Unity opens the address in the system's handler
        /// and closes the running player.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
        public static void Quit() => Debug.Log("Application.Quit");
    }

    // No user is signed in to the platform's game service.
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log($"Social.ReportScore {score} to {board}: no user signed in, answered false");
            callback(false);
        }
        public static void ShowLeaderboardUI() => Debug.Log("Social.ShowLeaderboardUI: no user signed in");
        public static void ShowAchievementsUI() => Debug.Log("Social.ShowAchievementsUI: no user signed in");
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Func<bool> finished;
        internal Coroutine(Func<bool> finished) { this.finished = finished; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.unscaledTime + time; }
        public override bool keepWaiting => Time.unscaledTime < until;
    }

    public abstract class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TooltipAttribute : PropertyAttribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// This only logs, whereas Unity unloads the current scene and loads the named one.
        /// </summary>
        public static void LoadScene(string sceneName) => Debug.Log("SceneManager.LoadScene " + sceneName);
    }
}
