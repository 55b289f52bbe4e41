// Stand-in for UnityEngine's PlayerPrefs (one file in Application.persistentDataPath, read at
// first use, written by Save and when the host quits), Resources (the files copied next to the
// build from src/Resources) and TextAsset.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, int> _values;

        private static Dictionary<string, int> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new Dictionary<string, int>();
                    // Unity keeps PlayerPrefs in a platform store such as the Windows registry,
                    // not in this text file under persistentDataPath.
                    string path = Path.Combine(Application.persistentDataPath, FileName);
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int split = line.LastIndexOf('=');
                            if (split > 0 && int.TryParse(line.Substring(split + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value))
                            {
                                _values[line.Substring(0, split)] = value;
                            }
                        }
                    }
                }
                return _values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static void Save()
        {
            StringBuilder text = new StringBuilder();
            foreach (var pair in Values)
            {
                text.Append(pair.Key).Append('=').Append(pair.Value.ToString(CultureInfo.InvariantCulture)).Append('\n');
            }
            File.WriteAllText(Path.Combine(Application.persistentDataPath, FileName), text.ToString());
        }

        internal static void Reset()
        {
            _values = null;
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; private set; }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            this.bytes = bytes;
        }
    }

    public static class Resources
    {
        public static string Folder = Path.Combine(System.AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
            // Any type other than TextAsset gives null in this stub, while Unity also loads other
            // asset types such as textures, audio clips and prefabs.
            if (typeof(T) != typeof(TextAsset) || !Directory.Exists(dir))
            {
                return null;
            }
            string name = Path.GetFileName(path);
            foreach (string file in Directory.GetFiles(dir))
            {
                if (Path.GetFileNameWithoutExtension(file) == name)
                {
                    return new TextAsset(name, File.ReadAllBytes(file)) as T;
                }
            }
            return null;
        }

        /// <summary>
        /// An empty body: Unity frees the asset's memory, this stub does nothing.
        /// </summary>
        public static void UnloadAsset(Object asset)
        {
        }
    }
}
