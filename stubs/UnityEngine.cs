// A plain stand-in for the Unity engine, not a rebuild: a list of GameObjects that the host (example/) builds and
// walks, components, transforms, PlayerPrefs in memory, placeholder prefabs and the few engine members that src/ calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unlike Unity, which copies field values and children, this copies only the name plus
        /// "(Clone)", the tag and the component types, and every component, the transform included,
        /// starts with default values.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            foreach (Component component in source.components)
            {
                copy.AddComponent(component.GetType());
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        // Every GameObject made, in order: the scene that the host walks each frame.
        public static List<GameObject> sceneObjects = new List<GameObject>();

        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform = new Transform();
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            sceneObjects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Inactive objects are searched too, while Unity skips them by default.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.children.Count; i++)
            {
                found = transform.children[i].gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        /// <summary>
        /// A message that no behaviour answers is dropped silently here, where Unity by default
        /// logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                {
                    object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
                    method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
                }
            }
        }

        /// <summary>
        /// An undefined tag gives null here, where Unity throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return sceneObjects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    // There is no physics: the host sets the velocity.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public List<Transform> children = new List<Transform>();

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            // Unlike Unity, the child is not removed from an earlier parent's list; only the new
            // parent's list changes.
            parent.children.Add(this);
        }

        // Unity turns an object about Z, then X, then Y; this undoes Y, then X, then Z.
        public Vector3 InverseTransformDirection(Vector3 v)
        {
            double y = -eulerAngles.y * Math.PI / 180, x = -eulerAngles.x * Math.PI / 180, z = -eulerAngles.z * Math.PI / 180;
            double x1 = v.x * Math.Cos(y) + v.z * Math.Sin(y), z1 = -v.x * Math.Sin(y) + v.z * Math.Cos(y);
            double y2 = v.y * Math.Cos(x) - z1 * Math.Sin(x), z2 = v.y * Math.Sin(x) + z1 * Math.Cos(x);
            return new Vector3((float)(x1 * Math.Cos(z) - y2 * Math.Sin(z)), (float)(x1 * Math.Sin(z) + y2 * Math.Cos(z)), (float)z2);
        }
    }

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
    }

    public static class Mathf
    {
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            if (Math.Abs(target - current) <= maxDelta)
            {
                return target;
            }
            return current + Math.Sign(target - current) * maxDelta;
        }

        public static float Clamp(float value, float min, float max)
        {
            return Math.Min(Math.Max(value, min), max);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Input
    {
        // The host sets the axes' values.
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// An axis that was never set reads 0 here, where Unity throws for an axis that is not set
        /// up.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return axes.GetValueOrDefault(axisName);
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out object value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static string GetString(string key, string defaultValue)
        {
            return values.TryGetValue(key, out object value) && value is string ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Resources
    {
        // Reads the placeholder Resources/<path>.prefab beside the program: "tag: NAME" sets the tag, any other line
        // names a component type. The prefab itself is not in the scene; only its Instantiate copies are.
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
            if (!File.Exists(file))
            {
                return null;
            }
            GameObject prefab = new GameObject(Path.GetFileName(path));
            GameObject.sceneObjects.Remove(prefab);
            foreach (string line in File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l != ""))
            {
                if (line.StartsWith("tag:"))
                {
                    prefab.tag = line.Substring(4).Trim();
                }
                else
                {
                    prefab.AddComponent(typeof(GameObject).Assembly.GetType("UnityEngine." + line, true));
                }
            }
            return prefab;
        }
    }
}
