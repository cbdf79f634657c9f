// Stand-in of the Unity engine: Application, Screen, PlayerPrefs, Resources, JsonUtility.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        internal static void Reset() { runInBackground = false; }
        public static void Quit() => Engine.RequestQuit();
        /// <summary>
        /// Only logs the URL, unlike Unity, which hands it to the system's default handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
        [Obsolete] public static void LoadLevel(int index) => SceneManager.LoadScene(index);
        [Obsolete] public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        [Obsolete] public static string loadedLevelName => SceneManager.GetActiveScene().name;
        public static bool runInBackground { get; set; }
    }

    // immediate-mode GUI: nothing is drawn (OnGUI is not called)
    public static class GUI
    {
        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which draws the label when it is called from
        /// OnGUI.
        /// </summary>
        public static void Label(Rect position, string text) { }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        static int s_Width = 1920, s_Height = 1080;
        internal static void Reset() { s_Width = 1920; s_Height = 1080; }
        public static int width => s_Width;
        public static int height => s_Height;
        /// <summary>
        /// Always reports 1920x1080 here; Unity reports the display's actual current resolution.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };
        /// <summary>
        /// Takes effect at once and ignores fullscreen in this stub; Unity applies a new resolution
        /// only after the current frame ends and also switches the fullscreen mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { s_Width = width; s_Height = height; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory here and are wiped by Engine.Reset through DeleteAll; Unity's
        /// PlayerPrefs keep them on disk between sessions.
        /// </summary>
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => s_Values[key] = value;
        public static void SetString(string key, string value) => s_Values[key] = value;
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => s_Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => s_Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void DeleteAll() => s_Values.Clear();
    }

    public static class Resources
    {
        public static Object Load(string path) { foreach (var o in Engine.Resources(path, false)) return o; return null; }
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            foreach (var o in Engine.Resources(path, false)) { var r = As(o, type); if (r != null) return r; }
            return null;
        }
        public static Object[] LoadAll(string path) => new List<Object>(Engine.Resources(path, true)).ToArray();
        public static Object[] LoadAll(string path, Type type)
        {
            var l = new List<Object>();
            foreach (var o in Engine.Resources(path, true)) { var r = As(o, type); if (r != null) l.Add(r); }
            return l.ToArray();
        }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var l = new List<T>();
            foreach (var o in LoadAll(path, typeof(T))) l.Add((T)o);
            return l.ToArray();
        }
        static Object As(Object o, Type type)
        {
            if (type.IsInstanceOfType(o)) return o;
            if (o is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }
    }

    public static class JsonUtility
    {
        sealed class FieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var l = new List<MemberInfo>();
                var seen = new HashSet<string>();
                for (Type t = objectType; t != null && t != typeof(object) && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (Engine.IsSerializedField(f) && seen.Add(f.Name)) l.Add(f);
                return l;
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                return p;
            }
        }

        static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsResolver(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) =>
            obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, s_Settings);
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            return JsonConvert.DeserializeObject(json, type, s_Settings);
        }
    }
}

namespace UnityEngine.Device
{
    public static class Application
    {
        public static bool runInBackground { get => UnityEngine.Application.runInBackground; set => UnityEngine.Application.runInBackground = value; }
    }
    public static class Screen
    {
        public static int width => UnityEngine.Screen.width;
        public static int height => UnityEngine.Screen.height;
    }
}
