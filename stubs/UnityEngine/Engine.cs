// Stand-in for the Unity engine: the frame loop, contacts between colliders, copies of objects
// and scene loading. The host registers scenes, loads the first and steps the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        public static string s_Scene;
        internal static string s_NextScene;

        /// <summary>
        /// Every object of the scene, prefabs included.
        /// </summary>
        public static List<GameObject> s_Objects = new List<GameObject>();
        internal static List<GameObject> s_Destroying = new List<GameObject>();
        static HashSet<(Collider2D, Collider2D)> s_Contacts = new HashSet<(Collider2D, Collider2D)>();

        const BindingFlags c_Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static void Load(string name)
        {
            foreach(GameObject obj in s_Objects.ToList())
            {
                Remove(obj);
            }
            s_Destroying.Clear();
            s_Contacts.Clear();
            s_Scene = name;
            s_NextScene = null;
            s_Scenes[name]();
        }

        /// <summary>
        /// The components of type T on the objects in play: neither prefabs nor destroyed.
        /// </summary>
        public static List<T> Live<T>()
        {
            return s_Objects.Where(InPlay).SelectMany(obj => obj.m_Components.OfType<T>()).ToList();
        }

        static bool InPlay(GameObject obj)
        {
            for(Transform t = obj.transform; t != null; t = t.parent)
            {
                if(t.gameObject.m_Prefab)
                {
                    return false;
                }
            }
            return !obj.m_Destroyed;
        }

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;

            foreach(MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => !b.m_Started))
            {
                behaviour.m_Started = true;
                Send(behaviour, "Start");
            }

            foreach(Rigidbody2D body in Live<Rigidbody2D>())
            {
                // Bodies move once per step by their velocity alone; unlike Unity, there is no
                // gravity and no separate fixed physics step.
                body.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0.0f) * deltaTime;
            }
            Touch();

            foreach(MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                Send(behaviour, "Update");
            }

            foreach(Animator animator in Live<Animator>().Where(a => a.m_Event != null))
            {
                animator.m_Time += deltaTime;
                if(animator.m_Time >= animator.m_EventTime && animator.m_Time - deltaTime < animator.m_EventTime)
                {
                    SendMessage(animator.gameObject, animator.m_Event);
                }
            }

            foreach(GameObject obj in s_Destroying)
            {
                Remove(obj);
            }
            s_Destroying.Clear();
            Input.EndFrame();

            if(s_NextScene != null)
            {
                Load(s_NextScene);
            }
        }

        static void Remove(GameObject obj)
        {
            foreach(Transform t in obj.transform.Hierarchy())
            {
                t.gameObject.m_Destroyed = true;
                t.gameObject.m_Components.ForEach(c => c.m_Destroyed = true);
                s_Objects.Remove(t.gameObject);
            }
        }

        /// <summary>
        /// Sends the enter message for each pair of colliders that began to overlap this frame, and the
        /// trigger stay message for each pair that still overlaps.
        /// </summary>
        static void Touch()
        {
            List<Collider2D> colliders = Live<Collider2D>();
            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

            for(int i = 0; i < colliders.Count; i++)
            {
                for(int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    if(!a.Overlaps(b) || !touching.Add((a, b)))
                    {
                        continue;
                    }

                    // Unlike Unity, a pair needs no Rigidbody2D to get messages, no exit or
                    // collision-stay message is ever sent, and overlapping solid boxes are not
                    // pushed apart.
                    if(a.isTrigger || b.isTrigger)
                    {
                        string message = s_Contacts.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                        SendMessage(a.gameObject, message, b);
                        SendMessage(b.gameObject, message, a);
                    }
                    else if(!s_Contacts.Contains((a, b)))
                    {
                        SendMessage(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b, gameObject = b.gameObject });
                        SendMessage(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a, gameObject = a.gameObject });
                    }
                }
            }
            s_Contacts = touching;
        }

        static void SendMessage(GameObject obj, string method, params object[] args)
        {
            foreach(MonoBehaviour behaviour in obj.m_Components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, method, args);
            }
        }

        static void Send(MonoBehaviour behaviour, string method, params object[] args)
        {
            // An exception thrown by a script leaves Step at once, whereas Unity logs it and
            // carries on with the other scripts.
            behaviour.GetType().GetMethod(method, c_Methods)?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>
        /// Copies an object with its components and children; a reference that points inside the
        /// original points to the same part of the copy.
        /// </summary>
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();

            foreach(Transform t in original.transform.Hierarchy())
            {
                GameObject source = t.gameObject;
                GameObject copy = new GameObject(source.name);
                copy.tag = source.tag;
                copy.m_Components = source.m_Components.Select(c => c.Copy()).ToList();
                copy.transform = copy.GetComponent<Transform>();
                copies[source] = copy;

                for(int i = 0; i < copy.m_Components.Count; i++)
                {
                    copy.m_Components[i].gameObject = copy;
                    copies[source.m_Components[i]] = copy.m_Components[i];
                }
            }

            foreach(Component component in copies.Values.OfType<Component>())
            {
                foreach(FieldInfo field in component.GetType().GetFields(c_Methods))
                {
                    if(field.GetValue(component) is Object value && copies.TryGetValue(value, out Object mapped))
                    {
                        field.SetValue(component, mapped);
                    }
                }
                if(component is Transform child && child.parent != null)
                {
                    child.parent.m_Children.Add(child);
                }
            }
            return ((Transform) copies[original.transform]).gameObject;
        }
    }
}
