// Stand-in for Unity's Resources and JsonUtility. Resources reads the folder Resources beside
// the program (the game's src/Resources, copied there by the build).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        /// <summary>
        /// .json is a ScriptableObject of the type named like the file, .txt a TextAsset, .wav an
        /// AudioClip, .png a Sprite, .prefab a GameObject whose root carries the component type
        /// the file names; a path that is not there gives null.
        /// </summary>
        public static Object Load(string path)
        {
            Object asset;
            if (cache.TryGetValue(path, out asset))
            {
                return asset;
            }
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            string name = Path.GetFileName(path);
            string file = null;
            if (Directory.Exists(dir))
            {
                foreach (string candidate in Directory.GetFiles(dir, name + ".*"))
                {
                    file = candidate;
                    break;
                }
            }
            if (file == null)
            {
                return null;
            }
            switch (Path.GetExtension(file))
            {
                case ".json":
                    asset = (Object)JsonUtility.FromJson(File.ReadAllText(file), FindType(name));
                    break;
                case ".txt":
                    asset = new TextAsset { m_Text = File.ReadAllText(file) };
                    break;
                case ".wav":
                    // A .wav gives an AudioClip that holds only its length and no samples, unlike
                    // Unity, which loads the audio data.
                    asset = new AudioClip { m_Length = WavLength(File.ReadAllBytes(file)) };
                    break;
                case ".png":
                    // A .png gives a Sprite with no texture, unlike Unity, which loads the image
                    // into the sprite.
                    asset = new Sprite();
                    break;
                case ".prefab":
                    GameObject prefab = new GameObject(name, false);
                    Runtime.Lay(prefab, FindType(File.ReadAllText(file).Trim()));
                    asset = prefab;
                    break;
                default:
                    return null;
            }
            asset.name = name;
            cache[path] = asset;
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            // The cast turns an asset of another type into null, and the file is picked by name
            // alone. Unity's Load<T> instead looks for an asset of type T at that path.
            return Load(path) as T;
        }

        internal static void Clear()
        {
            cache.Clear();
        }

        internal static Type FindType(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(name);
                if (type != null)
                {
                    return type;
                }
            }
            throw new TypeLoadException("No type named " + name);
        }

        /// <summary>
        /// Seconds of sound: the size of the data chunk over the byte rate of the fmt chunk.
        /// </summary>
        static float WavLength(byte[] wav)
        {
            int byteRate = 0;
            for (int pos = 12; pos + 8 <= wav.Length;)
            {
                string id = System.Text.Encoding.ASCII.GetString(wav, pos, 4);
                int size = BitConverter.ToInt32(wav, pos + 4);
                if (id == "fmt ")
                {
                    byteRate = BitConverter.ToInt32(wav, pos + 16);
                }
                else if (id == "data" && byteRate > 0)
                {
                    return (float)size / byteRate;
                }
                pos += 8 + size + (size & 1);
            }
            return 0;
        }
    }

    /// <summary>
    /// JSON into objects: public and [SerializeField] fields by name.
    /// </summary>
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        internal static object FromJson(string json, Type type)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return null;
            }
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                {
                    return Read(doc.RootElement, type);
                }
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message);
            }
        }

        static object Read(JsonElement e, Type type)
        {
            if (e.ValueKind == JsonValueKind.Null)
            {
                return null;
            }
            if (type == typeof(string))
            {
                return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            }
            if (type.IsPrimitive)
            {
                return type == typeof(bool) ? e.GetBoolean() : Convert.ChangeType(e.GetDouble(), type);
            }
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                Array array = Array.CreateInstance(element, e.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in e.EnumerateArray())
                {
                    array.SetValue(Read(item, element), i++);
                }
                return array;
            }
            object target = Activator.CreateInstance(type, true);
            foreach (FieldInfo f in Runtime.SerializedFields(type))
            {
                JsonElement value;
                if (e.TryGetProperty(f.Name, out value))
                {
                    f.SetValue(target, Read(value, f.FieldType));
                }
            }
            type.GetMethod("OnEnable", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
            return target;
        }
    }
}
