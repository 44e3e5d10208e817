// Stand-in for the Unity engine: Resources, TextAsset, and SceneManager (UnityEngine.SceneManagement).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, TextAsset> loaded = new Dictionary<string, TextAsset>();
        static readonly string[] textExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml" };

        public static void Register(string path, Object asset) => registered[path] = asset;

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (registered.TryGetValue(path, out Object asset) && asset && systemTypeInstance.IsInstanceOfType(asset)) return asset;
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            if (loaded.TryGetValue(path, out TextAsset text) && text) return text;
            // Only text files are loaded, found as the path plus one of these extensions in a
            // Resources folder beside the program, and they are cached by path; Unity loads any
            // asset type from the project's Resources folders.
            foreach (string extension in textExtensions)
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                if (!File.Exists(file)) continue;
                text = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                loaded[path] = text;
                return text;
            }
            return null;
        }

        internal static void Clear()
        {
            registered.Clear();
            loaded.Clear();
        }
    }

    public class TextAsset : Object
    {
        readonly string m_Text;

        internal TextAsset(byte[] bytes)
        {
            using var reader = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true);
            m_Text = reader.ReadToEnd();
        }

        public string text => m_Text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);

        public static void Register(string name, Action builder) => Engine.sceneBuilders[name] = builder;
    }
}
