// Stand-in for the Unity engine's player loop (UnityEngine): the host's side of the engine. It
// sends Unity's messages (Awake, Start, Update, LateUpdate, OnDestroy and any other by name), runs
// Invoke and coroutines, steps frames of a fixed length, copies hierarchies for Instantiate and
// starts a fresh scene for each run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using DG.Tweening;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float rate;
        }

        public const float FrameTime = 0.02f;
        internal static int frameCount;
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Destroys every object and clears time, input, tweens and resources; prefs stay.</summary>
        public static void Reset()
        {
            while (roots.Count > 0)
            {
                foreach (Transform root in roots.ToArray())
                {
                    Destroy(root.gameObject);
                }
            }
            frameCount = 0;
            invokes.Clear();
            coroutines.Clear();
            Tween.running.Clear();
            Resources.prefabs.Clear();
            Input.Clear();
        }

        /// <summary>Every active object, parents before children, in sibling order.</summary>
        public static List<GameObject> ActiveObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (Transform root in roots.ToArray())
            {
                Collect(root, all);
            }
            return all;
        }

        static void Collect(Transform tsf, List<GameObject> all)
        {
            if (!tsf.gameObject.activeInHierarchy)
            {
                return;
            }
            all.Add(tsf.gameObject);
            foreach (Transform child in tsf.children.ToArray())
            {
                Collect(child, all);
            }
        }

        /// <summary>One frame: Start, Update, Invoke, coroutines, tweens, LateUpdate.</summary>
        public static void Frame()
        {
            frameCount++;
            List<MonoBehaviour> live = LiveBehaviours();
            foreach (MonoBehaviour behaviour in live)
            {
                if (!behaviour.started && IsLive(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in live)
            {
                if (IsLive(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            RunInvokes();
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutines.Contains(coroutine) && Time.time >= coroutine.resumeAt - 0.0001f)
                {
                    Resume(coroutine);
                }
            }
            Tween.StepAll(FrameTime);
            foreach (MonoBehaviour behaviour in live)
            {
                if (IsLive(behaviour))
                {
                    Send(behaviour, "LateUpdate");
                }
            }
            Input.EndFrame();
        }

        public static void Frames(float seconds)
        {
            int count = (int)Math.Ceiling(seconds / FrameTime - 0.001);
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in ActiveObjects())
            {
                live.AddRange(go.GetComponents<MonoBehaviour>());
            }
            return live;
        }

        static bool IsLive(Behaviour behaviour)
        {
            return behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
        }

        static void RunInvokes()
        {
            foreach (Invocation invocation in invokes.ToArray())
            {
                while (invokes.Contains(invocation) && Time.time >= invocation.due - 0.0001f)
                {
                    if (invocation.rate > 0f)
                    {
                        invocation.due += invocation.rate;
                    }
                    else
                    {
                        invokes.Remove(invocation);
                    }
                    Send(invocation.owner, invocation.method);
                }
            }
        }

        internal static void Resume(Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch
            {
                // An exception from a coroutine step ends that coroutine and is rethrown to the
                // caller, out of Frame or StartCoroutine, where Unity would log it and carry on
                // with the frame.
                coroutines.Remove(coroutine);
                throw;
            }
            if (!more)
            {
                coroutines.Remove(coroutine);
                return;
            }
            // Only WaitForSeconds delays by its own length. Any other yielded value, a nested
            // IEnumerator or a Coroutine included, waits just one frame here, whereas Unity waits
            // for such a nested routine to finish.
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.resumeAt = wait != null ? Time.time + wait.seconds : Time.time + FrameTime;
        }

        /// <summary>Sends a message to every component of the object, as Unity does.</summary>
        public static void Send(GameObject go, string message, params object[] args)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    Send(behaviour, message, args);
                }
            }
        }

        /// <summary>
        /// Calls the method of that name on the class or its bases, private ones too; one that
        /// returns IEnumerator runs as a coroutine.
        /// </summary>
        public static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), message, args.Length);
            if (method == null || behaviour.destroyed)
            {
                return;
            }
            object result;
            try
            {
                result = method.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                // The exception leaves Send and so the whole Frame call, skipping every behaviour
                // after it; Unity logs an exception thrown by a message and goes on with the other
                // scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            if (result is IEnumerator routine)
            {
                behaviour.StartCoroutine(routine);
            }
        }

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            MethodInfo found;
            if (methods.TryGetValue((type, name, argCount), out found))
            {
                return found;
            }
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(AnyInstance))
                {
                    if (method.Name == name && method.GetParameters().Length == argCount)
                    {
                        found = method;
                        break;
                    }
                }
            }
            methods[(type, name, argCount)] = found;
            return found;
        }

        /// <summary>Awakes what now stands in an active hierarchy; stops coroutines of what does not.</summary>
        internal static void Refresh(GameObject go)
        {
            if (go.activeInHierarchy)
            {
                Wake(go.transform);
            }
            else
            {
                coroutines.RemoveAll(coroutine => !coroutine.owner.gameObject.activeInHierarchy);
            }
        }

        static void Wake(Transform tsf)
        {
            foreach (Component component in tsf.gameObject.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.awoken && tsf.gameObject.activeInHierarchy)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
            }
            foreach (Transform child in tsf.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    Wake(child);
                }
            }
        }

        /// <summary>A new component, its serialized UnityEvent fields filled as after Unity loads them.</summary>
        internal static Component Create(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            foreach (FieldInfo field in SerializedFields(type))
            {
                if (typeof(UnityEventBase).IsAssignableFrom(field.FieldType) && field.GetValue(component) == null)
                {
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
                }
            }
            return component;
        }

        static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = type; t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(AnyInstance))
                {
                    if (!field.IsInitOnly && (field.IsPublic || field.IsDefined(typeof(SerializeField), false)))
                    {
                        fields.Add(field);
                    }
                }
            }
            return fields;
        }

        internal static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component component && !(component is Transform))
                {
                    foreach (FieldInfo field in SerializedFields(component.GetType()))
                    {
                        // All public or SerializeField instance fields are copied, public
                        // NonSerialized ones too, and a plain class value or a list of non-Object
                        // items ends up shared by reference between original and copy, whereas
                        // Unity skips NonSerialized fields and deep-copies serializable values.
                        field.SetValue(pair.Value, Remap(field.GetValue(component), map));
                    }
                }
            }
            copy.name = source.name + "(Clone)";
            Refresh(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            copy.transform.localPosition = parent == null ? source.transform.position : source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (Component component in source.components)
            {
                if (!(component is Transform))
                {
                    Component made = (Component)Activator.CreateInstance(component.GetType(), true);
                    made.go = copy;
                    copy.components.Add(made);
                    map[component] = made;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object copy;
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out copy) ? copy : value;
            }
            if (value is UnityEventBase unityEvent)
            {
                return unityEvent.Copy(target => target is Object o && map.TryGetValue(o, out copy) ? copy : target);
            }
            if (value is IList list && !(value is string) && IsObjectList(value.GetType()))
            {
                IList made = value is Array ? Array.CreateInstance(value.GetType().GetElementType(), list.Count) : (IList)Activator.CreateInstance(value.GetType());
                for (int i = 0; i < list.Count; i++)
                {
                    if (made is Array)
                    {
                        made[i] = Remap(list[i], map);
                    }
                    else
                    {
                        made.Add(Remap(list[i], map));
                    }
                }
                return made;
            }
            return value;
        }

        static bool IsObjectList(Type type)
        {
            Type element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
            return element != null && typeof(Object).IsAssignableFrom(element);
        }

        /// <summary>
        /// Destruction happens at once: OnDestroy runs inside this call and the object compares
        /// equal to null right after, whereas Unity delays destroying until after the current
        /// frame's update loop.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component component = (Component)obj;
                SendDestroy(component);
                component.gameObject.components.Remove(component);
                return;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Destroy(child.gameObject);
            }
            foreach (Component component in go.components.ToArray())
            {
                SendDestroy(component);
            }
            go.destroyed = true;
            (go.transform.parentTsf == null ? roots : go.transform.parentTsf.children).Remove(go.transform);
        }

        static void SendDestroy(Component component)
        {
            if (component is MonoBehaviour behaviour && behaviour.awoken)
            {
                Send(behaviour, "OnDestroy");
            }
            component.destroyed = true;
            invokes.RemoveAll(invocation => invocation.owner == component);
            coroutines.RemoveAll(coroutine => coroutine.owner == component);
        }
    }
}
