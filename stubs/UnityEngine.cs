// Stand-in for the Unity engine, which is not to be had here: only the members that src/ and the
// start call, so the scripts build and run. No physics or rendering is rebuilt; the host (example/)
// sets the input, the frame time and the ground, and carries out scene loads and Quit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public class GameObject
    {
        public string name;
        public Transform transform;
        List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        // Calls the method of that name, private ones too, on each component that has one.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    public class Collider : Component
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        Vector3 angles;

        // Reads back in [0, 360), as the engine's does.
        public Vector3 eulerAngles
        {
            get { return angles; }
            set { angles = new Vector3(wrap(value.x), wrap(value.y), wrap(value.z)); }
        }

        static float wrap(float angle) => (angle % 360f + 360f) % 360f;

        // src/ only turns about world up, so the turn goes onto the yaw.
        public void Rotate(Vector3 axis, float angle)
        {
            eulerAngles = angles + axis * angle;
        }

        // Moves in the object's own frame: at yaw 90 its forward is world +x.
        public void Translate(float x, float y, float z)
        {
            double yaw = angles.y * Math.PI / 180.0;
            float c = (float)Math.Cos(yaw), s = (float)Math.Sin(yaw);
            position = position + new Vector3(x * c + z * s, y, z * c - x * s);
        }
    }

    public class CharacterController : Collider
    {
        // Set by the host, as no physics is rebuilt.
        public bool isGrounded = true;

        public void Move(Vector3 motion)
        {
            transform.position = transform.position + motion;
        }
    }

    public enum KeyCode
    {
        Space, Escape, LeftArrow, RightArrow, W, A, S, D, K
    }

    public static class Input
    {
        // Host side: the keys held this frame and the frame before, and this frame's axes.
        public static HashSet<KeyCode> held = new HashSet<KeyCode>(), held_before = new HashSet<KeyCode>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !held_before.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(Enum.Parse<KeyCode>(name, true));
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Application
    {
        // Host side: the host stops after the frame.
        public static bool quit_asked;

        public static void Quit()
        {
            quit_asked = true;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color white => new Color { r = 1f, g = 1f, b = 1f, a = 1f };
    }

    public struct Rect
    {
        // Nothing is drawn, so the place is not kept.
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        // The renderer's part: the label's text goes on its own line of standard output.
        public static void Label(Rect position, string text, GUIStyle style)
        {
            Console.WriteLine(text);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Host side: the scene asked for, swapped in by the host after the frame.
        public static string scene_asked;

        public static void LoadScene(string sceneName)
        {
            scene_asked = sceneName;
        }
    }
}
