// Stand-in for Unity's value types and static services: Vector2, Vector3, Color, Rect, Mathf,
// Random, Debug, Application, Screen, Input, Camera, Canvas, CanvasRenderer, SystemInfo, Physics,
// and the Android Java bridge (no Java VM here: each call says so).
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public static class Mathf
    {
        public static float Floor(float f) => MathF.Floor(f);
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Player.Print(message?.ToString() ?? "Null");
    }

    public enum RuntimePlatform { WindowsPlayer, LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        static string dataFolder;
        /// <summary>
        /// Always LinuxPlayer here, whatever the host, so code that checks for Android or iPhone
        /// never takes those branches. The identifier and productName below are also fixed, while
        /// Unity reads them from the player settings.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string identifier => "com.DefaultCompany.Program";
        public static string productName => "Program";
        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Assets");
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");

        // A per-user folder, as Unity's on Linux; tests may point it elsewhere.
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(dataFolder ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "unity3d", "DefaultCompany", productName)).FullName;
            set => dataFolder = value;
        }

        /// <summary>
        /// Only prints and sets a flag for the player, which decides when to stop; Unity closes the
        /// player.
        /// </summary>
        public static void Quit()
        {
            Player.Print("Application.Quit");
            Player.HasQuit = true;
        }

        /// <summary>
        /// Only prints the address; nothing is opened, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) => Player.Print("Application.OpenURL: " + url);
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1440;
        public static int height { get; private set; } = 900;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout { get; set; }

        /// <summary>
        /// The fullscreen argument is ignored, and the size changes at once.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        internal static readonly System.Collections.Generic.HashSet<KeyCode> keys = new System.Collections.Generic.HashSet<KeyCode>();
        static readonly System.Collections.Generic.HashSet<KeyCode> lastFrameKeys = new System.Collections.Generic.HashSet<KeyCode>();
        static bool down, up, held;
        static float moved;

        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetMouseButton(int button) => button == 0 && held;
        /// <summary>
        /// "Mouse X" is the raw pixel change since the last mouse command, and every other axis is
        /// 0. Unity scales the mouse delta by the axis sensitivity and reads other axes from the
        /// input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? moved : 0;
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        // A key held over several frames goes down once, in the first of them.
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastFrameKeys.Contains(key);

        internal static void Mouse(Vector3 position, bool press, bool release)
        {
            moved = position.x - mousePosition.x;
            mousePosition = position;
            down = press;
            up = release;
            held = press || held && !release;
        }

        internal static void EndFrame()
        {
            lastFrameKeys.Clear();
            lastFrameKeys.UnionWith(keys);
            keys.Clear();
            down = up = false;
            moved = 0;
        }
    }

    public class Camera : Component
    {
        /// <summary>
        /// The first active object with a Camera is taken, whatever its tag; Unity's Camera.main
        /// needs the MainCamera tag.
        /// </summary>
        public static Camera main => Player.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // The canvas camera maps one screen pixel to one world unit.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Canvas : Component { }

    public class CanvasRenderer : Component
    {
        float from = 1, to = 1, start, duration;

        public void SetAlpha(float alpha) { from = to = alpha; duration = 0; }

        public float GetAlpha() => duration <= 0 ? to : from + (to - from) * Math.Clamp((Player.time - start) / duration, 0, 1);

        internal void Fade(float alpha, float seconds)
        {
            from = GetAlpha();
            to = alpha;
            start = Player.time;
            duration = seconds;
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => Environment.MachineName;
    }

    public static class Physics
    {
        public static bool queriesHitTriggers { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className) => throw new PlatformNotSupportedException("No Java VM: not an Android player");
        public T Call<T>(string methodName, params object[] args) => throw new PlatformNotSupportedException("No Java VM: not an Android player");
        public T GetStatic<T>(string fieldName) => throw new PlatformNotSupportedException("No Java VM: not an Android player");
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
