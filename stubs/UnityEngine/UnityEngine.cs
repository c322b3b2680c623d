// A plain stand-in of the Unity engine, not the engine: only what the game's scripts, the start and
// the tests call. Nothing renders; the host sends Awake, Start, Update and the triggers by SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Only a null reference is false here; in Unity an object that has been destroyed also
        /// tests false.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => GameObject.all.SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        /// <summary>
        /// A plain field that accepts any text, whereas Unity throws for a tag that is not defined
        /// in the project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A message that no component answers is silently ignored here, while Unity's SendMessage
        /// logs an error by default.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToList())
            {
                var m = c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() => Walk(transform).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        static IEnumerable<Transform> Walk(Transform t) => t.children.SelectMany(Walk).Prepend(t);
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        Transform parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Rect rect;
    }

    public static class RectTransformUtility
    {
        // The screen point less the rect's position: there is no canvas scale or camera to apply.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = new Vector2(screenPoint.x - rect.position.x, screenPoint.y - rect.position.y);
            return true;
        }
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        internal static Color Lerp(Color p, Color q, float t) =>
            new Color(p.r + (q.r - p.r) * t, p.g + (q.g - p.g) * t, p.b + (q.b - p.b) * t, p.a + (q.a - p.a) * t);
    }

    public class Camera : Component { }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;
        // The texture's Read/Write import setting.
        public bool isReadable = true;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;

        public Color[] GetPixels32() => isReadable ? pixels.ToArray() : throw new UnityException($"Texture '{name}' is not readable.");

        // Samples between the four nearest pixel centres, clamped at the edges.
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = (int)MathF.Floor(x), y0 = (int)MathF.Floor(y);
            Color At(int i, int j) => pixels[Math.Clamp(j, 0, height - 1) * width + Math.Clamp(i, 0, width - 1)];
            return Color.Lerp(Color.Lerp(At(x0, y0), At(x0 + 1, y0), x - x0), Color.Lerp(At(x0, y0 + 1), At(x0 + 1, y0 + 1), x - x0), y - y0);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        public Texture mainTexture;
        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public float GetFloat(int nameID) => floats.GetValueOrDefault(nameID);
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        public static int PropertyToID(string name) => ids.TryGetValue(name, out var id) ? id : ids[name] = ids.Count;
    }

    public class Renderer : Component
    {
        // Each renderer holds its own material instance.
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
        /// <summary>
        /// Any name is stored and read back here; Unity's Animator keeps only the parameters
        /// defined in its controller and warns on others.
        /// </summary>
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    public enum ForceMode { Acceleration }

    public class Rigidbody : Component
    {
        const float fixedDeltaTime = 0.02f;
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7f;

        // The body is not rotated, so its own axes are the world's.
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            // The velocity changes at once by torque × 0.02 and is capped at maxAngularVelocity,
            // with no angular drag; Unity applies the torque in the next physics step and damps
            // it.
            var w = new Vector3(angularVelocity.x + torque.x * fixedDeltaTime, angularVelocity.y + torque.y * fixedDeltaTime, angularVelocity.z + torque.z * fixedDeltaTime);
            float scale = Math.Min(1, maxAngularVelocity / MathF.Sqrt(w.x * w.x + w.y * w.y + w.z * w.z));
            angularVelocity = new Vector3(w.x * scale, w.y * scale, w.z * scale);
        }
    }

    public class Collider : Component { }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public enum KeyCode { UpArrow, DownArrow }

    public static class Input
    {
        // Set by the host for the frames it runs.
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        /// <summary>
        /// An axis that was never set reads 0 here; Unity throws for an axis not set up in the
        /// Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
    }

    // Held in memory, each value as text.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public static void SetString(string key, string value) => values[key] = value;
        public static void SetInt(string key, int value) => values[key] = value.ToString();
        public static string GetString(string key) => values.GetValueOrDefault(key, "");
        /// <summary>
        /// Ints are kept as text, so GetInt parses a value saved by SetString and GetString finds
        /// one saved by SetInt; Unity keeps the types apart and returns the default for the other
        /// type.
        /// </summary>
        public static int GetInt(string key) => int.TryParse(GetString(key), out var i) ? i : 0;
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
        /// <summary>
        /// Math.Clamp throws when min is greater than max; Unity's Mathf.Clamp does not.
        /// </summary>
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class ExecuteInEditMode : Attribute { }
    public class HideInInspector : Attribute { }

    public class Header : Attribute
    {
        public Header(string header) { }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public RectTransform rectTransform => GetComponent<RectTransform>();
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class InputField : MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }

    public class StandaloneInputModule : MonoBehaviour
    {
        public bool forceModuleActive;
    }
}
