// Stand-in for the Unity engine: only the members that the scripts in src/ call, and the least the example host needs to drive them.
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        /// <summary>
        /// Unity's Time.deltaTime varies from frame to frame and is scaled by timeScale; here it is
        /// fixed at 0.02, even while time is stopped.
        /// </summary>
        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public enum KeyCode { W, A, S, D, Escape }

    public static class Input
    {
        // Keys held this frame, and keys pressed down this frame.
        public static readonly HashSet<KeyCode> held = new(), pressed = new();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    public static class Time
    {
        public static readonly float deltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static bool quitCalled;
        public static void Quit() => quitCalled = true;
    }

    public class GameObject
    {
        public string name;
        public bool activeSelf = true;
        public readonly Transform transform = new();
        readonly List<Component> components = new();

        public GameObject(string name) { this.name = name; }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Calls the named method, private ones too, on each component that has it, as the engine calls Start or Update.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components)
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(component, value == null ? null : new[] { value });
        }
    }

    public class Transform
    {
        public Vector2 position;
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class Collider2D : Component { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>
        /// Unlike Unity, AddForce ignores mass and never moves the transform; it only adds force
        /// times 0.02 to velocity.
        /// </summary>
        public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value, maxValue;
    }

    public class Button : Component { }

    public class Text : Component
    {
        public string text;
    }
}
