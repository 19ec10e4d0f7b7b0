// Stand-in for the Unity engine: objects, components and the parts the game's scripts use.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool m_Destroyed;

        /// <summary>
        /// A destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object) a == null || a.m_Destroyed;
            bool bNull = (object) b == null || b.m_Destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Copy((GameObject) original);
            copy.transform.position = position;
            return copy;
        }

        /// <summary>
        /// Takes effect at the end of the frame, children included.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.s_Destroying.Add((GameObject) obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> m_Components = new List<Component>();

        /// <summary>
        /// A prefab and its children are never ticked and never hit; copies of it are.
        /// </summary>
        public bool m_Prefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.s_Objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            m_Components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return m_Components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return transform.Hierarchy().SelectMany(t => t.gameObject.m_Components.OfType<T>()).ToArray();
        }

        internal virtual Component Copy()
        {
            return (Component) MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool m_Started;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Transform parent;
        internal List<Transform> m_Children = new List<Transform>();

        /// <summary>
        /// A child keeps its place relative to its parent, so it moves with it.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent)
        {
            parent = newParent;
            newParent.m_Children.Add(this);
        }

        internal IEnumerable<Transform> Hierarchy()
        {
            return new[] { this }.Concat(m_Children.SelectMany(c => c.Hierarchy()));
        }

        internal override Component Copy()
        {
            Transform copy = (Transform) base.Copy();
            copy.m_Children = new List<Transform>();
            return copy;
        }
    }

    /// <summary>
    /// Keeps the triggers fired; an animation event, where one is set, is sent to the object's
    /// behaviours once the animation has played for m_EventTime.
    /// </summary>
    public class Animator : Component
    {
        public List<string> m_Triggers = new List<string>();
        public string m_Event;
        public float m_EventTime;
        internal float m_Time;

        public void SetTrigger(string name)
        {
            m_Triggers.Add(name);
        }

        internal override Component Copy()
        {
            Animator copy = (Animator) base.Copy();
            copy.m_Triggers = new List<string>();
            return copy;
        }
    }

    /// <summary>
    /// A blank placeholder sound: a name only.
    /// </summary>
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// The names of the clips played, in order, until the host clears it.
        /// </summary>
        public static List<string> s_Played = new List<string>();

        public AudioClip clip;
        float m_Volume = 1.0f;

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp(value, 0.0f, 1.0f); }
        }

        public void Play()
        {
            s_Played.Add(clip.name);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    /// <summary>
    /// A box of the given size centred on the object.
    /// </summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1.0f, 1.0f);
        public bool isTrigger;

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position;
            Vector3 b = other.transform.position;
            return System.Math.Abs(a.x - b.x) * 2.0f < size.x + other.size.x
                && System.Math.Abs(a.y - b.y) * 2.0f < size.y + other.size.y;
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
