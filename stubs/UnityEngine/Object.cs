// Stand-in for the Unity engine (not Unity itself): objects, components and the scene they live in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal virtual bool alive => true;

        public static implicit operator bool(Object o) => o != null && o.alive;

        /// <summary>
        /// Clones a GameObject with its children; each component is made new, public fields are
        /// copied and references inside the cloned hierarchy point at the clones.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Unity also copies private fields marked SerializeField and can clone a lone
            // component; this stub copies public fields only, throws InvalidCastException unless
            // given a GameObject, and sends no Awake to the copies.
            var map = new Dictionary<Object, Object>();
            foreach (GameObject go in ((GameObject)original).Hierarchy())
            {
                var copy = new GameObject(go.name) { activeSelf = go.activeSelf };
                map[go] = copy;
                map[go.transform] = copy.transform;
                if (go != original)
                {
                    copy.transform.parent = (Transform)map[go.transform.parent];
                }
                copy.transform.position = go.transform.position;
                copy.transform.rotation = go.transform.rotation;
                foreach (Component c in go.components)
                {
                    if (!(c is Transform))
                    {
                        map[c] = copy.AddComponent(c.GetType());
                    }
                }
            }
            // Public fields of the components, and a GameObject's tag.
            foreach (var pair in map)
            {
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(pair.Key);
                    field.SetValue(pair.Value, value is Object o && map.ContainsKey(o) ? map[o] : value);
                }
            }
            var clone = (GameObject)map[original];
            clone.name += "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        public static void Destroy(Object obj, float t = 0.0f)
        {
            // Unity can also destroy a single component; here anything but a GameObject throws
            // InvalidCastException, and OnDestroy is never sent.
            Player.destroys.Add(new KeyValuePair<GameObject, float>((GameObject)obj, Player.time + t));
        }

        public static void DestroyObject(Object obj, float t = 0.0f)
        {
            Destroy(obj, t);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            Player.scene.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; internal set; } = true;

        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal override bool alive => !destroyed;

        public void SetActive(bool value)
        {
            // Unlike Unity, activating sends no OnEnable; only deactivating an active object sends
            // OnDisable.
            if (activeSelf && !value)
            {
                Player.Disable(this);
            }
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            return components.Find(c => c.GetType().Name == type);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>Calls the named method, public or not, on each behaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Unity reports an error when no behaviour has the method; here a missing method is
            // skipped silently.
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour behaviour)
                {
                    Player.Send(behaviour, methodName, value);
                }
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag gives null in this stub, where Unity throws.
            return Player.scene.Find(go => go.activeInHierarchy && go.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Player.scene.FindAll(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }

        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return this;
            foreach (Transform child in transform.children)
            {
                foreach (GameObject go in child.gameObject.Hierarchy())
                {
                    yield return go;
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
        public AudioSource audio => GetComponent<AudioSource>();

        internal override bool alive => gameObject.alive;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(string type)
        {
            return gameObject.GetComponent(type);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Runs the named IEnumerator method up to its first yield, then each frame after the Updates.</summary>
        public void StartCoroutine(string methodName)
        {
            Player.Run(this, (IEnumerator)Player.Send(this, methodName, null));
        }
    }

    /// <summary>Positions are world positions; moving a transform moves its children with it.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 m_position;
        private Transform m_parent;

        /// <summary>
        /// Unlike Unity, setting a rotation neither turns nor moves the children.
        /// </summary>
        public Quaternion rotation { get; set; } = new Quaternion(0.0f, 0.0f, 0.0f, 1.0f);

        public Vector3 position
        {
            get { return m_position; }
            set
            {
                foreach (Transform child in children)
                {
                    child.position += value - m_position;
                }
                m_position = value;
            }
        }

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                m_parent?.children.Remove(this);
                m_parent = value;
                value?.children.Add(this);
            }
        }
    }
}
