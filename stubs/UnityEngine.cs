// Stand-in for the Unity engine (the host program, not here): only the members the game's scripts
// and the example's host loop call. No rendering, no real physics engine: a flat ground at y = 0,
// one-second animation clips, and text resources read from Resources/ beside the program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// This does nothing in this stub, whereas Unity keeps the target alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class GameObject : Object
    {
        private readonly List<Component> m_components = new List<Component>();
        private bool m_active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return m_active; }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; in Unity, deactivating also stops the object's
            // components and calls their OnDisable.
            m_active = value;
        }

        /// <summary>
        /// As the engine does: null public List and array fields become empty ones, then Awake runs.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            component.name = name;
            m_components.Add(component);
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.GetValue(component) != null)
                {
                    continue;
                }
                if (field.FieldType.IsArray)
                {
                    field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
                }
                else if (typeof(IList).IsAssignableFrom(field.FieldType) && field.FieldType.IsGenericType)
                {
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
                }
            }
            // Awake runs here even on an inactive object, whereas Unity waits until the object is
            // first active.
            Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in m_components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Calls the parameterless method of that name, of any access, on each enabled component.
        /// </summary>
        public void SendMessage(string methodName)
        {
            // A method name no component has is skipped silently here, whereas Unity's SendMessage
            // by default logs an error.
            foreach (Component component in m_components.ToArray())
            {
                if (!(component is Behaviour behaviour) || behaviour.enabled)
                {
                    Call(component, methodName);
                }
            }
        }

        private static void Call(Component component, string methodName)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            for (Type type = component.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(methodName, flags, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(component, null);
                    return;
                }
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localEulerAngles;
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

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
    }

    public static class Random
    {
        private static System.Random s_random = new System.Random();

        public static void InitState(int seed)
        {
            s_random = new System.Random(seed);
        }

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max)
        {
            return min < max ? s_random.Next(min, max) : min;
        }

        public static float value
        {
            // NextDouble never returns 1, while Unity's value can be 1.
            get { return (float)s_random.NextDouble(); }
        }
    }

    public static class Time
    {
        /// <summary>Set by the host loop each frame.</summary>
        public static float deltaTime;
    }

    public static class Resources
    {
        /// <summary>A TextAsset of the file Resources/&lt;path&gt;.* beside the program, or null.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(file);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            foreach (string found in Directory.GetFiles(folder, Path.GetFileName(file) + ".*"))
            {
                return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(found) };
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        public string text;

        public override string ToString()
        {
            return text;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string m_name;
        public float normalizedTime;

        public bool IsName(string name)
        {
            return m_name == name;
        }
    }

    /// <summary>Every clip lasts one second; normalizedTime keeps growing while the state stays.</summary>
    public class Animator : Behaviour
    {
        private AnimatorStateInfo m_state;
        private readonly Dictionary<string, int> m_integers = new Dictionary<string, int>();

        public void Play(string stateName)
        {
            if (m_state.m_name != stateName)
            {
                m_state = new AnimatorStateInfo { m_name = stateName };
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return m_state;
        }

        public void SetInteger(string name, int value)
        {
            // The value is only stored and no state change follows, whereas in Unity parameters
            // drive the controller's transitions.
            m_integers[name] = value;
        }

        public void Update(float deltaTime)
        {
            m_state.normalizedTime += deltaTime;
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 velocity;

        public Rigidbody()
        {
            Physics.s_bodies.Add(this);
        }
    }

    /// <summary>Flat ground at y = 0 and nothing else.</summary>
    public static class Physics
    {
        internal static readonly List<Rigidbody> s_bodies = new List<Rigidbody>();

        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static void Simulate(float step)
        {
            foreach (Rigidbody body in s_bodies)
            {
                if (body.useGravity)
                {
                    body.velocity = body.velocity + gravity * step;
                }
                Vector3 position = body.transform.position + body.velocity * step;
                if (position.y <= 0 && body.velocity.y <= 0)
                {
                    position.y = 0;
                    body.velocity.y = 0;
                }
                body.transform.position = position;
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            return direction.y < 0 && origin.y >= 0 && origin.y <= -direction.y * maxDistance;
        }
    }

    public class Shader : Object
    {
    }

    public class Material : Object
    {
        public Shader shader;
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material material = new Material();
    }

    public enum CameraClearFlags
    {
        Skybox,
        SolidColor,
        Depth,
        Nothing
    }

    public class Camera : Behaviour
    {
        /// <summary>The first camera added.</summary>
        public static Camera main;

        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public float fieldOfView = 60;

        public Camera()
        {
            // Unity's Camera.main is instead the first enabled camera tagged MainCamera.
            if (main == null)
            {
                main = this;
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class HideInInspector : Attribute
    {
    }

    public class SerializeField : Attribute
    {
    }
}
