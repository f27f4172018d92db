// Stand-in for the Unity engine: the objects, components and values that the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public string name;

        // Takes the object and its scripts out of the frame step.
        public static void Destroy(Object obj)
        {
            // The object is removed at once and only a GameObject is accepted, since a Component
            // argument fails the cast. Unity instead also destroys components and delays the
            // destruction until the end of the frame.
            Engine.Objects.Remove((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool started;
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Calls the method of that name on each script of the object that has it.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToArray())
            {
                // A message that no component of the object has is silently ignored in this stub,
                // unlike Unity's SendMessage, which by default logs an error when nothing receives
                // it.
                component.GetType().GetMethod(methodName, Engine.Methods)?.Invoke(component, value == null ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        // Runs the named IEnumerator method to its first yield; the frame step resumes it.
        public void StartCoroutine(string methodName)
        {
            var routine = (System.Collections.IEnumerator)GetType().GetMethod(methodName, Engine.Methods).Invoke(this, null);
            if (routine.MoveNext())
            {
                Engine.routines.Add((gameObject, routine));
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;

        public void Translate(Vector3 translation)
        {
            position = new Vector3(position.x + translation.x, position.y + translation.y, position.z + translation.z);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 right => new Vector2(1, 0);

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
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

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class LayerMask
    {
        // The project's layers, by number; the start gives them.
        public static string[] layers = { "Default" };

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(layers, layerName);
        }
    }

    public class Camera : Component
    {
        public static Camera current;
    }

    public class Material
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Rigidbody2D : Component
    {
    }

    public class Collider2D : Component
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class AudioClip : Object
    {
    }

    // There is no sound device here: Play only keeps that the clip was played.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
    }

    public class Text : Component
    {
    }

    public class Slider : Component
    {
        public float value;
    }
}
