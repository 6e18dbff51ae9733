// Stand-in for Unity's Resources and assets: TextAsset from <app>/Resources files, prefabs from Engine.ResourceBuilder,
// blank placeholders (named by path) for Sprite, AudioClip, RuntimeAnimatorController and other assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset() : this("") { }
        public TextAsset(string text) { content = text; }
        public string text => content;
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(content);
        public override string ToString() => content;
    }

    public class Texture : Object { public int width { get; set; } public int height { get; set; } }
    public class Texture2D : Texture { public Texture2D() { } public Texture2D(int width, int height) { this.width = width; this.height = height; } }
    public class Material : Object { public Color color { get; set; } = Color.white; }
    public class Font : Object { }
    public class Mesh : Object { }
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect { get; set; }
        public Vector2 pivot { get; set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name ?? "" };
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class RuntimeAnimatorController : Object { }

    public static class Resources
    {
        internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
        static readonly string[] textExtensions = { ".csv", ".txt", ".json", ".bytes", "" };

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            if (cache.TryGetValue((path, type), out var hit) && hit != null) return hit;
            Object result = null;
            if (type == typeof(TextAsset) || type == typeof(Object)) result = LoadText(path);
            if (result == null && !typeof(TextAsset).IsAssignableFrom(type))
            {
                result = Engine.BuildAsset(path);
                if (result != null && !type.IsInstanceOfType(result))
                    result = result is GameObject g && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : null;
                // Where Unity returns null for a path with no asset, this stub makes a blank
                // object named by the path for any concrete type with a parameterless constructor.
                if (result == null && !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject) && type != typeof(Object)
                    && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    result = (Object)Activator.CreateInstance(type);
                    result.name = path;
                }
            }
            if (result != null) cache[(path, type)] = result;
            return result;
        }

        static TextAsset LoadText(string path)
        {
            string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            foreach (var ext in textExtensions)
                if (File.Exists(basePath + ext))
                    return new TextAsset(File.ReadAllText(basePath + ext)) { name = Path.GetFileName(path) };
            return null;
        }

        /// <summary>All assets under a path: the text files in that folder, or (for sprites, a sliced sheet) the
        /// host's asset if it gives one, else placeholders path_0 .. path_11 (a 4x3 character sheet).</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (typeof(T).IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(dir))
                return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                    .Select(f => (T)(Object)new TextAsset(File.ReadAllText(f)) { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
            var one = Engine.BuildAsset(path);
            if (one is T t) return new[] { t };
            if (typeof(T).IsAbstract || typeof(T).GetConstructor(Type.EmptyTypes) == null || typeof(Component).IsAssignableFrom(typeof(T))) return new T[0];
            // Unity gives an empty array when the path holds nothing.
            return Enumerable.Range(0, 12).Select(i => { var x = (T)Activator.CreateInstance(typeof(T)); x.name = path + "_" + i; return x; }).ToArray();
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            var r = new ResourceRequest { asset = Load<T>(path) };
            // The request is already done when it is returned, while Unity finishes it on a later
            // frame.
            r.Finish();
            return r;
        }
        /// <summary>
        /// Does nothing and returns void; Unity's version unloads assets that are no longer
        /// referenced and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public class ResourceRequest : AsyncOperation { public Object asset { get; internal set; } }
}
