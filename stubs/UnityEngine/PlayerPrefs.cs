// Stand-in for UnityEngine's PlayerPrefs (engine not available here): ints, floats and strings kept in the text file
// PlayerLoop.PrefsPath (one "type<TAB>key<TAB>value" a line, escaped), read on first use, written at the end of each
// frame that changed them and on Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedPath;
        static bool dirty;

        static Dictionary<string, object> Data
        {
            get
            {
                if (values == null || PlayerLoop.PrefsPath != loadedPath)
                {
                    Flush();
                    loadedPath = PlayerLoop.PrefsPath;
                    values = Load(loadedPath);
                }
                return values;
            }
        }

        static Dictionary<string, object> Load(string path)
        {
            Dictionary<string, object> d = new Dictionary<string, object>();
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return d;
            }
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3)
                {
                    continue;
                }
                string key = Unescape(p[1]);
                string text = Unescape(p[2]);
                if (p[0] == "i")
                {
                    d[key] = int.Parse(text, CultureInfo.InvariantCulture);
                }
                else if (p[0] == "f")
                {
                    d[key] = float.Parse(text, CultureInfo.InvariantCulture);
                }
                else
                {
                    d[key] = text;
                }
            }
            return d;
        }

        // Writes pending changes to the file; the player loop calls it at the end of each frame.
        internal static void Flush()
        {
            if (!dirty || values == null)
            {
                return;
            }
            dirty = false;
            if (string.IsNullOrEmpty(loadedPath))
            {
                return;
            }
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in values)
            {
                string type = kv.Value is int ? "i" : (kv.Value is float ? "f" : "s");
                string text = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture)
                    : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(loadedPath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(loadedPath, sb.ToString(), Encoding.UTF8);
        }

        // Forgets what was read, so that the next use reads the file again (as a new start of the game would).
        internal static void Forget()
        {
            Flush();
            values = null;
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        static void Set(string key, object value)
        {
            Data[key] = value;
            dirty = true;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        /// <summary>
        /// Only the one-argument getters exist in this stub, whereas Unity's GetInt, GetFloat and
        /// GetString also have overloads taking a default value that is returned for a missing key.
        /// </summary>
        public static int GetInt(string key)
        {
            object v;
            return Data.TryGetValue(key, out v) && v is int ? (int)v : 0;
        }

        public static float GetFloat(string key)
        {
            object v;
            return Data.TryGetValue(key, out v) && v is float ? (float)v : 0f;
        }

        public static string GetString(string key)
        {
            object v;
            return Data.TryGetValue(key, out v) && v is string ? (string)v : "";
        }

        public static bool HasKey(string key)
        {
            return Data.ContainsKey(key);
        }

        /// <summary>
        /// This stub has only DeleteAll, whereas Unity also offers DeleteKey to remove a single
        /// key.
        /// </summary>
        public static void DeleteAll()
        {
            Data.Clear();
            dirty = true;
        }

        public static void Save()
        {
            Flush();
        }
    }
}
