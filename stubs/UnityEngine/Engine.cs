// Stand-in for Unity's player loop: the host's side (scenes, resources, frames, input) and the object lifecycle it drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Drives the object lifecycle from the host side: the host registers scenes and resources,
    /// sets keys and touches, then calls RunFrame. Each frame starts new behaviours, runs
    /// FixedUpdate, steps physics, then runs Update, coroutines, LateUpdate and end-of-frame
    /// coroutines. A scene load requested during a frame is applied only after the frame ends.
    /// While holding is above zero, Awake and OnEnable are deferred, so a built scene or copied
    /// hierarchy is wired up before any script wakes.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static string activeScene = "";
        static string pendingScene;
        static bool inFrame;
        static int holding;
        internal static int frame;
        internal static float time;

        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void AddResource(string path, Object asset)
        {
            resources[path] = asset;
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held && Input.held.Add(key))
            {
                Input.down.Add(key);
            }
            else if (!held)
            {
                Input.held.Remove(key);
            }
        }

        public static void SetTouches(params Touch[] touches)
        {
            Input.touches = touches;
        }

        public static void SetField(Object target, string field, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, AnyInstance);
                if (info != null)
                {
                    info.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public static void Reset()
        {
            DestroyRoots(true);
            scenes.Clear();
            resources.Clear();
            Physics.Clear();
            Input.held.Clear();
            Input.down.Clear();
            Input.touches = new Touch[0];
            Time.deltaTime = 0;
            time = 0;
            activeScene = "";
            pendingScene = null;
            PlayerPrefs.values = null;
        }

        internal static void LoadScene(string name)
        {
            if (inFrame)
            {
                pendingScene = name;
                return;
            }
            DestroyRoots(false);
            activeScene = name;
            holding++;
            try
            {
                scenes[name]();
            }
            finally
            {
                holding--;
            }
            foreach (var go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    Refresh(go);
                }
            }
        }

        static void DestroyRoots(bool keptToo)
        {
            foreach (var go in objects.ToArray())
            {
                if (go.transform.parent == null && (keptToo || !go.kept))
                {
                    Object.Destroy(go);
                }
            }
        }

        public static void RunFrame(float deltaTime)
        {
            inFrame = true;
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            foreach (var b in Behaviours())
            {
                if (b.live && !b.started)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            // FixedUpdate runs exactly once per frame with the frame's deltaTime, unlike Unity's
            // fixed timestep, which may run it zero or several times per frame.
            Phase("FixedUpdate");
            Physics.Step(deltaTime);
            Phase("Update");
            Coroutines(false);
            Phase("LateUpdate");
            Coroutines(true);
            Input.down.Clear();
            inFrame = false;
            if (pendingScene != null)
            {
                var scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        static MonoBehaviour[] Behaviours()
        {
            return components.OfType<MonoBehaviour>().ToArray();
        }

        static void Phase(string method)
        {
            foreach (var b in Behaviours())
            {
                if (b.live && b.started)
                {
                    Call(b, method, null);
                }
            }
        }

        static void Coroutines(bool endOfFrame)
        {
            foreach (var b in Behaviours())
            {
                foreach (var c in b.coroutines.ToArray())
                {
                    if (!b.destroyed && c.endOfFrame == endOfFrame && (endOfFrame || (frame > c.frame && time >= c.resumeAt - 1e-4f)))
                    {
                        Step(b, c);
                    }
                }
            }
        }

        internal static void Step(MonoBehaviour b, Coroutine c)
        {
            bool more = false;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            if (!more)
            {
                b.coroutines.Remove(c);
                return;
            }
            var wait = c.routine.Current as WaitForSeconds;
            c.frame = frame;
            // Any yielded value other than WaitForSeconds or WaitForEndOfFrame, including another
            // coroutine or IEnumerator, waits just one frame; Unity would wait for a nested
            // coroutine to finish.
            c.endOfFrame = c.routine.Current is WaitForEndOfFrame;
            c.resumeAt = wait == null ? 0 : time + wait.seconds;
        }

        internal static void Attach(Component component, GameObject go)
        {
            component.gameObject = go;
            go.components.Add(component);
            components.Add(component);
        }

        internal static void Refresh(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    Refresh(b);
                }
            }
            foreach (var child in go.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        internal static void Refresh(MonoBehaviour b)
        {
            if (holding > 0 || b.destroyed)
            {
                return;
            }
            if (!b.awoken && b.gameObject.activeInHierarchy)
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            bool active = !b.destroyed && b.gameObject.activeInHierarchy;
            if (!active)
            {
                b.coroutines.Clear();
            }
            if (active && b.awoken && b.enabled && !b.live)
            {
                b.live = true;
                Call(b, "OnEnable", null);
            }
            else if (!(active && b.enabled) && b.live)
            {
                b.live = false;
                Call(b, "OnDisable", null);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray())
                {
                    Destroy(child.gameObject);
                }
                foreach (var c in go.components.ToArray())
                {
                    Destroy(c);
                }
                go.transform.SetParent(null);
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                var b = c as MonoBehaviour;
                if (b != null && b.live)
                {
                    b.live = false;
                    Call(b, "OnDisable", null);
                }
                if (b != null && b.awoken)
                {
                    Call(b, "OnDestroy", null);
                }
                c.gameObject.components.Remove(c);
                components.Remove(c);
            }
            obj.destroyed = true;
        }

        internal static GameObject Copy(GameObject original, Transform parent, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            holding++;
            GameObject copy;
            try
            {
                copy = CopyHierarchy(original, parent, map);
                copy.name = original.name + "(Clone)";
                copy.transform.localPosition = position;
                copy.transform.rotation = rotation;
                foreach (var pair in map)
                {
                    if (pair.Value is Component c && !(c is Transform))
                    {
                        Remap(c, map);
                    }
                }
            }
            finally
            {
                holding--;
            }
            Refresh(copy);
            return copy;
        }

        static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            var t = go.transform;
            t.localPosition = source.transform.localPosition;
            t.localEulerAngles = source.transform.localEulerAngles;
            t.rotation = source.transform.rotation;
            t.localScale = source.transform.localScale;
            if (parent != null)
            {
                t.parentTransform = parent;
                parent.children.Add(t);
            }
            foreach (var c in source.components)
            {
                if (!(c is Transform))
                {
                    var clone = (Component)c.Clone();
                    clone.OnCopied();
                    Attach(clone, go);
                    map[c] = clone;
                }
            }
            foreach (var child in source.transform.children)
            {
                CopyHierarchy(child.gameObject, t, map);
            }
            return go;
        }

        /// <summary>
        /// Only fields holding an Object or an array of Objects are pointed at their copies, and
        /// MemberwiseClone leaves lists and other references shared and keeps private values; Unity
        /// copies only serialized fields and also remaps references inside lists.
        /// </summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var type = c.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(AnyInstance))
                {
                    var value = field.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out var mapped))
                    {
                        field.SetValue(c, mapped);
                    }
                    else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        var copied = (Array)array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                        {
                            if (copied.GetValue(i) is Object item && map.TryGetValue(item, out var mappedItem))
                            {
                                copied.SetValue(mappedItem, i);
                            }
                        }
                        field.SetValue(c, copied);
                    }
                }
            }
        }

        internal static bool Call(MonoBehaviour b, string name, object value)
        {
            var method = FindMethod(b.GetType(), name, value != null);
            if (method == null)
            {
                return false;
            }
            var parameters = method.GetParameters();
            object[] args = null;
            if (parameters.Length == 1)
            {
                args = new[] { value ?? (parameters[0].ParameterType.IsValueType ? Activator.CreateInstance(parameters[0].ParameterType) : null) };
            }
            try
            {
                method.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        static MethodInfo FindMethod(Type type, string name, bool withValue)
        {
            var key = (type, name, withValue);
            if (!methods.TryGetValue(key, out var found))
            {
                for (var t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethods(AnyInstance)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                        .OrderBy(m => m.GetParameters().Length == (withValue ? 1 : 0) ? 0 : 1)
                        .FirstOrDefault();
                }
                methods[key] = found;
            }
            return found;
        }
    }
}
