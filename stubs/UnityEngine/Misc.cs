// Stand-in for Unity's Random, Debug, Application, the editor attributes and the small enums and structs (KeyCode, TouchPhase, LayerMask...).
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random(Environment.TickCount);

        public static void InitState(int seed) { rng = new System.Random(seed); }

        public static float value => (float)(rng.Next(0x1000001) / (double)0x1000000);

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive) return rng.Next(minInclusive, maxExclusive);
            if (minInclusive == maxExclusive) return minInclusive;
            return (int)(maxExclusive + 1L + rng.NextInt64((long)minInclusive - maxExclusive));
        }
    }

    public static class Debug
    {
        static string Text(object message) => message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture);

        public static void Log(object message) => Console.Out.WriteLine(Text(message));
        public static void LogError(object message) => Console.Error.WriteLine("ERROR: " + Text(message));

        /// <summary>
        /// Draws nothing here, unlike Unity, which draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "dartgame");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// These are fixed values here, while Unity reports the project's version and whether the
        /// game is running in the editor.
        /// </summary>
        public static string version => "1.0";
        public static bool isEditor => false;
        public static bool isQuitRequested { get; set; }

        public static void OpenURL(string url) => Console.Out.WriteLine("[phone] open url " + url);

        /// <summary>
        /// This only logs and sets isQuitRequested, unlike Unity, which closes the running player.
        /// </summary>
        public static void Quit()
        {
            Console.Out.WriteLine("[phone] quit");
            isQuitRequested = true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    public enum KeyCode
    {
        Escape = 27,
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Ended = 3,
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }

    public struct LayerMask
    {
        /// <summary>
        /// Layer names come from this fixed table, unlike Unity, which reads them from the
        /// project's layer settings.
        /// </summary>
        static readonly string[] layerNames = MakeNames();

        static string[] MakeNames()
        {
            var names = new string[32];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            names[8] = "Dart";
            names[9] = "NGUI";
            return names;
        }

        public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layerNames, layerName);
    }

    public enum FilterMode
    {
        Bilinear = 1,
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
    }
}
