// Stand-in for the small Unity engine types the game's scripts call: Vector3, Debug, Time,
// WaitForSeconds, LayerMask, Application, Texture and Resources. Resources.Load reads the plain
// prefab table Resources/prefabs.txt (prefab path, then the script it carries); Instantiate
// builds such a prefab as a blank placeholder, and an image path loads a blank placeholder texture.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1f, 1f, 1f); }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime
        {
            get { return Host.FrameTime; }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class LayerMask
    {
        private static readonly string[] _builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(_builtIn, layerName);
        }
    }

    public static class Application
    {
        /// <summary>Scenes are not written: a load only records the level's name.</summary>
        public static string loadedLevelName { get; private set; }

        public static void LoadLevel(string levelName)
        {
            loadedLevelName = levelName;
            Debug.Log("LoadLevel " + levelName);
        }
    }

    public class Texture : Object
    {
    }

    internal class Prefab : Object
    {
        internal Type script;

        /// <summary>The script added, its public object fields filled with blank children, then Awake.</summary>
        internal GameObject Build()
        {
            GameObject go = new GameObject(name, false);
            Fill(go.AddComponent(script));
            go.SetActive(true);
            return go;
        }

        private static void Fill(Component owner)
        {
            foreach (var field in owner.GetType().GetFields().Where(f => f.GetValue(owner) == null))
            {
                Type type = field.FieldType;
                if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
                {
                    continue;
                }
                GameObject child = new GameObject(field.Name);
                child.transform.parent = owner.transform;
                if (type == typeof(GameObject))
                {
                    field.SetValue(owner, child);
                }
                else if (type == typeof(Transform))
                {
                    field.SetValue(owner, child.transform);
                }
                else
                {
                    Component c = child.AddComponent(type);
                    if (type.Assembly != typeof(Prefab).Assembly)
                    {
                        Fill(c);
                    }
                    field.SetValue(owner, c);
                }
            }
        }
    }

    public static class Resources
    {
        private static Dictionary<string, Type> _prefabs;

        public static Object Load(string path)
        {
            if (_prefabs == null)
            {
                _prefabs = new Dictionary<string, Type>();
                foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "prefabs.txt")))
                {
                    string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length == 2)
                    {
                        _prefabs[parts[0]] = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(parts[1])).First(t => t != null);
                    }
                }
            }
            Type script;
            if (_prefabs.TryGetValue(path, out script))
            {
                return new Prefab { name = Path.GetFileName(path), script = script };
            }
            if (Path.HasExtension(path))
            {
                return new Texture { name = path };
            }
            // A missing path logs an error here before giving null; Unity's Resources.Load gives
            // null without logging.
            Debug.LogError("Resources.Load: no prefab " + path);
            return null;
        }
    }
}
