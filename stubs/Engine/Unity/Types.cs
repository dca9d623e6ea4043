// Stand-in for Unity's value types, time, input, camera, logging, settings and attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float _x, float _y) { x = _x; y = _y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float _x, float _y) : this(_x, _y, 0) { }
        public Vector3(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float _r, float _g, float _b, float _a = 1) { r = _r; g = _g; b = _b; a = _a; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float _x, float _y, float _width, float _height) { x = _x; y = _y; width = _width; height = _height; }
    }

    public static class Mathf
    {
        public static float Clamp01(float t) => Math.Clamp(t, 0, 1);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static float Abs(float f) => Math.Abs(f);
        public static float Sin(float f) => (float)Math.Sin(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int _min, int _max) => random.Next(_min, _max);
        public static float Range(float _min, float _max) => _min + (float)random.NextDouble() * (_max - _min);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float time;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool down;
        /// <summary>
        /// Only the left button can report a press here; any other button gives false.
        /// </summary>
        public static bool GetMouseButtonDown(int _button) => _button == 0 && down;
    }

    /// <summary>Nothing is rendered: screen, viewport and world points are the same.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// Returns the first Camera found, unlike Unity, which looks for an enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => FindAnyObjectByType<Camera>();
        public Vector3 ScreenToWorldPoint(Vector3 _point) => _point;
        public Vector3 WorldToScreenPoint(Vector3 _point) => _point;
        public Vector3 ViewportToWorldPoint(Vector3 _point) => _point;
    }

    public static class Debug
    {
        public static void Log(object _message) => Console.WriteLine(_message);
        /// <summary>
        /// Writes only the type, the message and the first stack line, unlike Unity, which logs the
        /// whole exception.
        /// </summary>
        public static void LogException(Exception _exception) =>
            Console.WriteLine("Exception: " + _exception.GetType().Name + ": " + _exception.Message + " " + _exception.StackTrace?.Split('\n')[0].Trim());
    }

    public static class Application
    {
        public static bool isPlaying => true;
        /// <summary>Never true here: no editor shortcut passes a purchase.</summary>
        public static bool isEditor => false;
        public static string dataPath = Path.Combine(Directory.GetCurrentDirectory(), "Assets");
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Derived from the machine and user names here, so it changes if either of them changes.
        /// </summary>
        public static string deviceUniqueIdentifier =>
            Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + Environment.UserName)))[..32].ToLowerInvariant();
    }

    /// <summary>Kept in memory, loaded from and saved to a JSON file.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            /// <summary>
            /// Each type has its own dictionary, so one key can hold an int, a float and a string
            /// at once. In Unity a key holds one value.
            /// </summary>
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static string file = "PlayerPrefs.json";
        static Store store;

        public static string path
        {
            get => file;
            set { file = value; store = null; }
        }

        static Store Data => store ??= File.Exists(file) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(file)) : new Store();

        public static int GetInt(string _key, int _default = 0) => Data.ints.TryGetValue(_key, out int v) ? v : _default;
        public static void SetInt(string _key, int _value) => Data.ints[_key] = _value;
        public static float GetFloat(string _key, float _default = 0) => Data.floats.TryGetValue(_key, out float v) ? v : _default;
        public static void SetFloat(string _key, float _value) => Data.floats[_key] = _value;
        public static string GetString(string _key, string _default = "") => Data.strings.TryGetValue(_key, out string v) ? v : _default;
        public static void SetString(string _key, string _value) => Data.strings[_key] = _value;
        public static bool HasKey(string _key) => Data.ints.ContainsKey(_key) || Data.floats.ContainsKey(_key) || Data.strings.ContainsKey(_key);

        public static void DeleteKey(string _key)
        {
            Data.ints.Remove(_key);
            Data.floats.Remove(_key);
            Data.strings.Remove(_key);
        }

        /// <summary>
        /// DeleteAll and the setters change only memory until Save writes the file. Unity also
        /// saves on quit.
        /// </summary>
        public static void DeleteAll() => store = new Store();
        public static void Save() => File.WriteAllText(file, JsonConvert.SerializeObject(Data, Formatting.Indented));
    }

    /// <summary>Hands on to Newtonsoft.Json, public fields only, as Unity serializes.</summary>
    public static class JsonUtility
    {
        class Fields : DefaultContractResolver
        {
            /// <summary>
            /// Skips private fields marked SerializeField, which Unity's JsonUtility writes.
            /// </summary>
            protected override List<MemberInfo> GetSerializableMembers(Type _type) =>
                new List<MemberInfo>(_type.GetFields(BindingFlags.Instance | BindingFlags.Public));
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new Fields() };

        public static string ToJson(object _object) => JsonConvert.SerializeObject(_object, settings);
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string _header) { } }
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class NonReorderable : Attribute { }
    public class ContextMenu : Attribute
    {
        public readonly string menuItem;
        public ContextMenu(string _menuItem) => menuItem = _menuItem;
    }
    public class CreateAssetMenu : Attribute
    {
        public string menuName, fileName;
    }
}
