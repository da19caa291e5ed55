// Stand-in for UnityEngine's WWW and AssetBundle (engine not available here): a bundle is a folder on this machine
// named by the url (no network); each file in it is a placeholder AudioClip named after the file.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        internal string folder;
        List<Object> loaded;

        public Object[] LoadAll()
        {
            if (loaded == null)
            {
                loaded = new List<Object>();
                if (folder != null && Directory.Exists(folder))
                {
                    string[] files = Directory.GetFiles(folder);
                    Array.Sort(files, StringComparer.Ordinal);
                    foreach (string f in files) loaded.Add(new AudioClip(Path.GetFileNameWithoutExtension(f), 1f));
                }
            }
            return loaded.ToArray();
        }

        // The bundle is gone afterwards; with true, so is everything loaded from it.
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects && loaded != null)
            {
                foreach (Object o in loaded) DestroyImmediate(o);
            }
            loaded = null;
            folder = null;
            DestroyImmediate(this);
        }
    }

    public class WWW : IDisposable
    {
        WWW(string url)
        {
            string path = url.StartsWith("file://", StringComparison.Ordinal) ? url.Substring("file://".Length) : url;
            if (!Path.IsPathRooted(path)) path = Path.Combine(PlayerLoop.BundleRoot ?? Directory.GetCurrentDirectory(), path);
            if (Directory.Exists(path))
                assetBundle = new AssetBundle { folder = path };
            else
                error = "Couldn't open " + url + ": no such bundle folder " + path;
        }

        public AssetBundle assetBundle { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        public void Dispose()
        {
        }
    }
}
