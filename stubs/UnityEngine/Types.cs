// Stand-in for the Unity engine's value types, transforms, settings store, clock and platform
// (not the engine itself). The maths hands on to System.Numerics.
using System;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
        internal N.Vector3 Num => new N.Vector3(x, y, z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.Num - b.Num);
        public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a.Num, b.Num);
    }

    public struct Quaternion
    {
        internal N.Quaternion q;
        Quaternion(N.Quaternion q) { this.q = q; }
        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        /// <summary>The rotation whose forward (+z) looks along forward, with y up.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            N.Vector3 z = N.Vector3.Normalize(forward.Num);
            N.Vector3 x = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, z));
            N.Vector3 y = N.Vector3.Cross(z, x);
            var m = new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1);
            return new Quaternion(N.Quaternion.CreateFromRotationMatrix(m));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) =>
            new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));

        public static Vector3 operator *(Quaternion r, Vector3 v) => new Vector3(N.Vector3.Transform(v.Num, r.q));
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        /// <summary>
        /// A plain field with no link to rotation, unlike Unity, where localEulerAngles reads and
        /// writes the local rotation.
        /// </summary>
        public Vector3 localEulerAngles;

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];

        public Vector3 InverseTransformPoint(Vector3 point) =>
            new Vector3(N.Vector3.Transform((point - position).Num, N.Quaternion.Inverse(rotation.q)));
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color white => new Color(1, 1, 1);
        public static bool operator ==(Color x, Color y) => x.Equals(y);
        public static bool operator !=(Color x, Color y) => !x.Equals(y);
        public override bool Equals(object o) => o is Color c && (r, g, b, a) == (c.r, c.g, c.b, c.a);
        public override int GetHashCode() => (r, g, b, a).GetHashCode();
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
        public static int RoundToInt(float f) => (int)MathF.Round(f, MidpointRounding.ToEven);
        public static int Min(int a, int b) => Math.Min(a, b);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// max is never returned here, since NextDouble stays below 1, unlike Unity's float Range,
        /// which includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>Saved settings, kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        /// <summary>
        /// A settable field fixed at LinuxPlayer, unlike Unity, where platform is read-only and
        /// reports the running platform.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// Quit and OpenURL only print a line here, unlike Unity, where the player closes and the
        /// URL is opened.
        /// </summary>
        public static void Quit() => Debug.Log("Application quits");
        public static void OpenURL(string url) => Debug.Log("Application opens " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }
}
