// Stand-in for Unity (not Unity): objects, components and scripts of a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>
        /// Copies the object and its components into the scene; references to the original's own
        /// object and components point at the copy's.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            clone.SetActive(original.activeSelf);
            Dictionary<object, object> own = new Dictionary<object, object> { [original] = clone, [original.transform] = clone.transform };
            foreach (Component component in original.components.Skip(1))
            {
                Component copy = (Component)Activator.CreateInstance(component.GetType());
                copy.gameObject = clone;
                clone.components.Add(copy);
                own[component] = copy;
            }
            foreach (Component component in original.components)
            {
                // Fields are copied as they stand, private ones included, unlike Unity, which
                // copies only serialized fields; the walk stops at MonoBehaviour, so started stays
                // false and the copy runs Start.
                for (Type type = component.GetType(); type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(component);
                        if (value is Object[] array)
                        {
                            Array copied = (Array)array.Clone();
                            for (int i = 0; i < array.Length; i++)
                                copied.SetValue(array[i] != null && own.TryGetValue(array[i], out object mine) ? mine : array[i], i);
                            value = copied;
                        }
                        else if (value != null && own.TryGetValue(value, out object mine))
                            value = mine;
                        field.SetValue(own[component], value);
                    }
                }
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        /// <summary>Removes the object from the scene at the end of the frame.</summary>
        public static void Destroy(GameObject obj)
        {
            // Only whole objects can be destroyed here, unlike Unity, whose Destroy also accepts a
            // single component.
            Engine.destroyed.Add(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            // Only the flag changes, unlike Unity, which also calls OnEnable or OnDisable on the
            // object's scripts.
            activeSelf = value;
        }

        public static GameObject Find(string name)
        {
            return Engine.scene.FirstOrDefault(o => o.activeSelf && o.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.scene.Where(o => o.activeSelf && o.tag == tag).ToArray();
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

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 forward => rotation.Forward();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Routine coroutine = new Engine.Routine { owner = this, body = routine };
            Engine.routines.Add(coroutine);
            coroutine.Advance();
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.repeats.Add(new Engine.Repeat { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public Quaternion rotation
        {
            get => transform.rotation;
            set => transform.rotation = value;
        }
    }

    /// <summary>An axis-aligned box around its transform, of its size times the transform's scale.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// The boxes ignore rotation and always stay aligned with the axes, unlike Unity's
        /// BoxCollider, which turns with its transform.
        /// </summary>
        internal bool Overlaps(Collider other)
        {
            Vector3 apart = transform.position - other.transform.position, mine = transform.localScale, theirs = other.transform.localScale;
            return Math.Abs(apart.x) * 2 < size.x * mine.x + other.size.x * theirs.x
                && Math.Abs(apart.y) * 2 < size.y * mine.y + other.size.y * theirs.y
                && Math.Abs(apart.z) * 2 < size.z * mine.z + other.size.z * theirs.z;
        }
    }

    /// <summary>The screen's stand-in: prints "object name: text" when the text changes.</summary>
    public class GUIText : Component
    {
        string shown = string.Empty;

        public string text
        {
            get => shown;
            set
            {
                if (value == shown)
                    return;
                shown = value;
                Console.WriteLine(gameObject.name + ": " + value);
            }
        }
    }
}
