// Stand-in for the Unity engine, not the engine: the frame loop, scenes, time and input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's part: the scenes it can load and one frame of the game loop.</summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        internal static readonly List<Component> components = new List<Component>();
        static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        static readonly List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();

        /// <summary>
        /// Advances time; calls Start once on each running behaviour that has not started, then
        /// Update on each, in creation order; then the Invokes and Destroys that are due.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.pressed = Input.pending;
            Input.pending = false;
            // Only Start, Update and invoked methods are ever called; Awake, OnEnable, LateUpdate
            // and Unity's other messages never run in this stub.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (Runs(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (Runs(behaviour) && behaviour.started)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (var due in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
            {
                invokes.Remove(due);
                if (!due.behaviour.destroyed)
                {
                    Call(due.behaviour, due.method);
                }
            }
            foreach (var due in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(due);
                DestroyNow(due.obj);
            }
            Input.pressed = false;
        }

        /// <summary>
        /// Only the object's own active flag is checked, so a behaviour under an inactive parent
        /// still runs, unlike in Unity.
        /// </summary>
        static bool Runs(MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeSelf;

        static void Call(MonoBehaviour behaviour, string method)
        {
            for (Type type = behaviour.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (info != null)
                {
                    info.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }

        internal static void Invoke(MonoBehaviour behaviour, string method, float time) => invokes.Add((behaviour, method, Time.time + time));

        internal static void Destroy(Object obj, float time) => destroys.Add((obj, Time.time + time));

        static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed)
            {
                return;
            }
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                go.transform.SetParent(null);
                foreach (Component component in go.components)
                {
                    component.destroyed = true;
                    components.Remove(component);
                }
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                components.Remove(component);
            }
        }

        /// <summary>
        /// Unlike Unity, this checks neither the parents' active flags nor the component's enabled
        /// flag.
        /// </summary>
        internal static T[] Live<T>() where T : Component => components.OfType<T>().Where(c => c.gameObject.activeSelf).ToArray();

        internal static void LoadLevel(string name)
        {
            foreach (GameObject go in components.Select(c => c.gameObject).Distinct().ToList())
            {
                DestroyNow(go);
            }
            invokes.Clear();
            destroys.Clear();
            // The new scene is built at once, within the call, whereas Unity finishes loading it
            // in the next frame.
            Scenes[name]();
        }
    }

    public static class Application
    {
        /// <summary>Destroys every object and builds the scene registered under that name.</summary>
        public static void LoadLevel(string name) => Engine.LoadLevel(name);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static bool pending;
        internal static bool pressed;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;

        /// <summary>For the host: a press at that screen point, which the next frame sees.</summary>
        public static void Click(Vector3 screenPoint)
        {
            mousePosition = screenPoint;
            pending = true;
        }
    }
}
