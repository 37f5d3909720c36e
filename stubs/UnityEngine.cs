// Stand-in for the Unity engine's scene graph (UnityEngine): objects, game objects, components,
// behaviours and transforms. No rendering and no physics; Engine.cs runs the messages and frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        // Like Unity's, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Instantiate(original);
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.ActiveObjects())
            {
                T found = go.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        readonly Transform tsf;

        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            tsf = Array.IndexOf(componentTypes, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            tsf.go = this;
            components.Add(tsf);
            Engine.roots.Add(tsf);
            foreach (Type type in componentTypes)
            {
                if (type != typeof(RectTransform))
                {
                    AddComponent(type);
                }
            }
        }

        public Transform transform
        {
            get { return tsf; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (tsf.parentTsf == null || tsf.parentTsf.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// No OnEnable or OnDisable is sent here, or when a behaviour's enabled field changes,
        /// unlike Unity; activating only sends Awake to behaviours that have not had it yet.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.m_Type0) == null)
                {
                    AddComponent(require.m_Type0);
                }
            }
            Component component = Engine.Create(type);
            component.go = this;
            components.Add(component);
            Engine.Refresh(this);
            return component;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T item)
                {
                    found.Add(item);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in tsf.children)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return go.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, rate = -1f });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke()
        {
            Engine.invokes.RemoveAll(invocation => invocation.owner == this);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.Resume(coroutine);
            return coroutine;
        }
    }

    public class Transform : Component
    {
        internal Transform parentTsf;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        Vector3 localEuler;

        /// <summary>
        /// Position only adds parent offsets, ignoring parent rotation and scale, which Unity
        /// applies.
        /// </summary>
        public Vector3 position
        {
            get { return parentTsf == null ? localPosition : parentTsf.position + localPosition; }
            set { localPosition = parentTsf == null ? value : value - parentTsf.position; }
        }

        // Angles read back in [0, 360), as Unity's do.
        public Vector3 localEulerAngles
        {
            get { return new Vector3(Wrap(localEuler.x), Wrap(localEuler.y), Wrap(localEuler.z)); }
            set { localEuler = value; }
        }

        /// <summary>
        /// Angles are summed per axis, not composed as rotations, so this matches Unity only for
        /// turns about one shared axis, and the world sum is not wrapped into [0, 360).
        /// </summary>
        public Vector3 eulerAngles
        {
            get { return parentTsf == null ? localEulerAngles : localEulerAngles + parentTsf.eulerAngles; }
            set { localEuler = parentTsf == null ? value : value - parentTsf.eulerAngles; }
        }

        public Quaternion rotation
        {
            get { return new Quaternion { eulerAngles = eulerAngles }; }
        }

        public Transform parent
        {
            get { return parentTsf; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        /// <summary>
        /// Only the world position is kept; Unity also keeps world rotation and scale when
        /// worldPositionStays is true.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            (parentTsf == null ? Engine.roots : parentTsf.children).Remove(this);
            parentTsf = newParent;
            (parentTsf == null ? Engine.roots : parentTsf.children).Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
            Engine.Refresh(gameObject);
        }

        public void SetAsLastSibling()
        {
            List<Transform> siblings = parentTsf == null ? Engine.roots : parentTsf.children;
            siblings.Remove(this);
            siblings.Add(this);
        }

        static float Wrap(float angle)
        {
            angle %= 360f;
            return angle < 0f ? angle + 360f : angle;
        }
    }

    public class RectTransform : Transform
    {
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}
