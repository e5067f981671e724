// Stand-in for the Unity engine's assets and loading (Resources, TextAsset, Material, Texture,
// AssetBundle, WWW, Caching). Missing art is a blank placeholder; Resources.Load returns the file
// shipped under src/Resources/ when there is one (text as a TextAsset). WWW opens no connection:
// a URL is read from the folder that stands in for its server (stubs/Web/HOST/PATH).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; } = "";
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class RenderTexture : Texture { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public static class Resources
    {
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) { return Load(path, typeof(GameObject)); }

        public static Object Load(string path, Type type)
        {
            string key = path + ":" + type.Name;
            Object found;
            if (loaded.TryGetValue(key, out found)) return found;
            string dir = Path.GetDirectoryName(Path.Combine(root, path));
            string file = null;
            if (Directory.Exists(dir))
            {
                foreach (string f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*")) { file = f; break; }
            }
            // A missing file gives a blank placeholder here, cached per path and type, where
            // Unity's Resources.Load returns null.
            found = file == null ? placeholder(Path.GetFileName(path), type) : from_file(file, type);
            found.name = Path.GetFileName(path);
            loaded[key] = found;
            return found;
        }

        static Object from_file(string file, Type type)
        {
            switch (Path.GetExtension(file))
            {
                case ".txt": case ".xml": case ".bytes": case ".json": case ".csv":
                    return new TextAsset { text = File.ReadAllText(file) };
                case ".mat": return new Material();
                case ".renderTexture": return new RenderTexture();
            }
            return placeholder(Path.GetFileNameWithoutExtension(file), type);
        }

        internal static Object placeholder(string name, Type type)
        {
            if (type == typeof(GameObject) || type == typeof(Object)) return GameObject.make_placeholder(name);
            return (Object)Activator.CreateInstance(type, true);
        }
    }

    // A downloaded bundle of blank art.
    public class AssetBundle : Object
    {
        public Object Load(string name) { return Load(name, typeof(GameObject)); }
        public Object Load(string name, Type type) { Object o = Resources.placeholder(name, type); o.name = name; return o; }
        /// <summary>
        /// Always false in this stub, and Load above always gives a placeholder; Unity's
        /// AssetBundle.Contains tells whether the bundle holds that name.
        /// </summary>
        public bool Contains(string name) { return false; }
    }

    public static class Caching
    {
        static HashSet<string> cached = new HashSet<string>();
        public static bool ready { get { return true; } }
        public static long maximumAvailableDiskSpace { get; set; }
        public static bool IsVersionCached(string url, int version) { return cached.Contains(url + "#" + version); }
        internal static void add(string url, int version) { cached.Add(url + "#" + version); }
    }

    public class WWWForm
    {
        internal Dictionary<string, string> fields = new Dictionary<string, string>();
        public void AddField(string fieldName, string value) { fields[fieldName] = value; }
    }

    public class WWW : IDisposable
    {
        // The folder whose sub-folders stand in for the web servers, one per host name.
        public static string servers_root = Path.Combine(AppContext.BaseDirectory, "Web");

        public string url { get; private set; }
        public string text { get; private set; }
        public string error { get; private set; }
        public AssetBundle assetBundle { get; private set; }
        public Texture2D texture { get { return error == null ? new Texture2D() : null; } }
        /// <summary>
        /// The file is read in the constructor, so the request is done at once; Unity's WWW
        /// finishes asynchronously.
        /// </summary>
        public bool isDone { get { return true; } }
        public float progress { get { return 1.0f; } }

        public WWW(string url) : this(url, (WWWForm)null) { }

        /// <summary>
        /// The form is ignored and no request is sent; Unity's WWW posts the form's fields.
        /// </summary>
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            string file = local_path(url);
            Debug.Log("[web] " + url + (file != null && File.Exists(file) ? "" : " 404"));
            if (file == null || !File.Exists(file))
            {
                error = "404 Not Found";
                text = "";
                return;
            }
            text = File.ReadAllText(file);
            if (file.EndsWith(".unity3d")) assetBundle = new AssetBundle { name = Path.GetFileNameWithoutExtension(file) };
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            WWW www = new WWW(url);
            if (www.error == null) Caching.add(url, version);
            return www;
        }

        static string local_path(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) return null;
            return Path.Combine(servers_root, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
        }

        public void Dispose() { }
    }
}
