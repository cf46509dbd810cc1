// Stand-in host for the Unity engine, which is not on this machine (not part of Unity's API): what a scene
// load does, the frame with its messages, coroutines and animators, and the inspector's access to the
// serialized fields by name. The start (example/) and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameSeconds = 0.02f;
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool loaded;
        static int frames;

        static IEnumerable<Component> Components() => Objects.SelectMany(o => o.components).ToList();

        /// <summary>Ends the running scene as quitting does (OnDisable, OnDestroy) and sets the clock to zero.</summary>
        public static void Reset()
        {
            foreach (var go in Objects.Where(o => o.activeInHierarchy).ToList())
                ActiveChanged(go, false, false);
            foreach (var component in Components().Where(c => c.awake))
                Send(component, "OnDestroy");
            Objects.Clear();
            routines.Clear();
            loaded = false;
            frames = 0;
            Time.time = Time.deltaTime = 0;
        }

        /// <summary>Loads the objects made since Reset: OnValidate on each component, as the editor does, then
        /// Awake and OnEnable on those of active objects.</summary>
        public static void Load()
        {
            foreach (var component in Components())
                Send(component, "OnValidate");
            loaded = true;
            foreach (var go in Objects.Where(o => o.activeInHierarchy).ToList())
                ActiveChanged(go, true, false);
        }

        /// <summary>One frame: Start once before a behaviour's first Update, Update, coroutines, animators, LateUpdate.</summary>
        public static void Step()
        {
            Time.deltaTime = FrameSeconds;
            Time.time = ++frames * FrameSeconds;
            var live = Components().OfType<Behaviour>().Where(b => b.isActiveAndEnabled).ToList();
            foreach (var behaviour in live.OfType<MonoBehaviour>().Where(b => !b.started && b.isActiveAndEnabled))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            SendToLive(live, "Update");
            foreach (var routine in routines.ToList().Where(r => !r.stopped && r.Ready()))
                routine.Resume();
            routines.RemoveAll(r => r.stopped);
            foreach (var animator in live.OfType<Animator>().Where(a => a.isActiveAndEnabled))
                animator.Advance(Time.deltaTime);
            SendToLive(live, "LateUpdate");
        }

        public static void Run(float seconds)
        {
            for (float end = Time.time + seconds; Time.time < end - FrameSeconds / 2;)
                Step();
        }

        /// <summary>Sets serialized fields (public, or private with [SerializeField]) by name, as a scene does.</summary>
        public static void Set(object target, params object[] namesAndValues)
        {
            for (int i = 0; i < namesAndValues.Length; i += 2)
                SerializedField(target.GetType(), (string)namesAndValues[i]).SetValue(target, namesAndValues[i + 1]);
        }

        public static T Get<T>(object target, string name) => (T)SerializedField(target.GetType(), name).GetValue(target);

        static FieldInfo SerializedField(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
                if (type.GetField(name, Declared) is FieldInfo field && IsSerialized(field))
                    return field;
            throw new MissingFieldException(name);
        }

        static bool IsSerialized(FieldInfo field) =>
            !field.IsInitOnly && (field.IsPublic || field.IsDefined(typeof(SerializeField)));

        /// <summary>As Unity's serializer does, a serialized field left null holds an empty array or string, or
        /// a new instance of a [Serializable] class; references to objects stay null.</summary>
        internal static void FillSerialized(object target, int depth)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
                foreach (var field in type.GetFields(Declared).Where(f => IsSerialized(f) && f.GetValue(target) == null))
                    field.SetValue(target, NewSerialized(field.FieldType, depth));
        }

        static object NewSerialized(Type type, int depth)
        {
            if (type == typeof(string))
                return "";
            if (type.IsArray)
                return Array.CreateInstance(type.GetElementType(), 0);
            if (depth > 5 || !type.IsClass || typeof(Object).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type)
                || !type.IsDefined(typeof(SerializableAttribute), false))
                return null;
            var value = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);
            FillSerialized(value, depth + 1);
            return value;
        }

        /// <summary>An object became active or inactive in the hierarchy: its components and its active
        /// children's get Awake the first time and OnEnable, or OnDisable and their coroutines stopped.</summary>
        internal static void ActiveChanged(GameObject go, bool active, bool children = true)
        {
            if (!loaded)
                return;
            foreach (var component in go.components.ToList())
            {
                if (active && !component.awake)
                {
                    component.awake = true;
                    Send(component, "Awake");
                }
                if (component is Behaviour behaviour && behaviour.enabled && component.awake)
                    Send(component, active ? "OnEnable" : "OnDisable");
            }
            if (!active)
                routines.ForEach(r => r.stopped |= r.owner != null && r.owner.gameObject == go);
            if (children)
                foreach (var child in Objects.Where(o => o.transform.parent == go.transform && o.activeSelf).ToList())
                    ActiveChanged(child, active);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Coroutine(owner, body);
            routines.Add(routine);
            routine.Resume();
            return routine;
        }

        static void SendToLive(List<Behaviour> live, string message)
        {
            foreach (var behaviour in live.Where(b => b.isActiveAndEnabled))
                Send(behaviour, message);
        }

        /// <summary>Calls the message method of that name, at any visibility, base classes included.</summary>
        internal static void Send(Component component, string message)
        {
            var key = (component.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var type = component.GetType(); type != null && method == null; type = type.BaseType)
                    method = type.GetMethod(message, Declared, Type.EmptyTypes);
                messages[key] = method;
            }
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
