// Stand-in for Unity: Debug, Application, PlayerPrefs (kept in a file), Resources, the phone's Java side and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Engine.Trace("Log " + message);
        public static void LogError(object message) => Engine.Trace("ERROR " + message);
    }

    public static class Application
    {
        /// <summary>
        /// Always false in this stub, while Unity gives true when the game runs inside the editor.
        /// </summary>
        public static bool isEditor => false;
        public static void OpenURL(string url) => Engine.Trace("OpenURL " + url);
    }

    public static class PlayerPrefs
    {
        /// <summary>The file in the working folder that keeps the values between runs.</summary>
        public static string FilePath = "PlayerPrefs.txt";
        internal static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int i = line.IndexOf('=');
                        if (i > 0) values[line.Substring(0, i)] = Uri.UnescapeDataString(line.Substring(i + 1));
                    }
                return values;
            }
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : 0;
        public static void SetInt(string key, int value) => Values[key] = value.ToString();
        public static string GetString(string key) => Values.TryGetValue(key, out var v) ? v : "";
        public static void SetString(string key, string value) => Values[key] = value;
        /// <summary>
        /// This stub writes the file only when Save is called, unlike Unity, which also saves
        /// PlayerPrefs when the application quits.
        /// </summary>
        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value)));
    }

    public static class Resources
    {
        /// <summary>The game's Resources folder (copied beside the program).</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            var file = new[] { "", ".txt", ".xml", ".bytes", ".po" }.Select(e => Path.Combine(Root, path + e)).FirstOrDefault(File.Exists);
            if (file != null && (type == typeof(TextAsset) || type == typeof(Object)))
                return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            if (type == typeof(TextAsset)) return null;
            // A missing path, or a type other than TextAsset or Object, gives a new GameObject
            // that is kept out of the scene in this stub, where Unity would give null.
            return new GameObject(path.Split('/').Last(), false);
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        protected readonly string javaName;
        internal AndroidJavaObject(string className) { javaName = className; }
        public T GetStatic<T>(string field)
        {
            Engine.Trace($"Android {javaName}.{field}");
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(javaName + "." + field) : default;
        }
        public void Call(string method, params object[] args) => Engine.Trace($"Android {javaName}.{method}({string.Join(", ", args)})");
        public void Dispose() { }
    }
    public sealed class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
