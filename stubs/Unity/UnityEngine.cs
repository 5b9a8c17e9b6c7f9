// Stand-in for the Unity engine's objects, components and frame loop (UnityEngine); FrameLoop is the host's part of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed_;
        public string name;

        public static implicit operator bool(Object o) => o != null && !o.destroyed_;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Collider : Component { }

    public class GameObject : Object
    {
        internal readonly List<Component> components_ = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            FrameLoop.objects_.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        // Nothing is drawn: a change is logged.
        public void SetActive(bool value)
        {
            if (activeSelf != value)
                Debug.Log("[" + name + "] " + ((activeSelf = value) ? "shown" : "hidden"));
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components_.Add(component);
            return component;
        }

        // Calls the method of that name on every component that has it, as Unity does for physics messages and buttons.
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components_.ToArray())
            {
                // A component without this method is passed over silently, whereas Unity by
                // default logs an error when no component receives the message.
                MethodInfo method = component.GetType().GetMethod(methodName, FrameLoop.Methods);
                if (method == null)
                    continue;
                ParameterInfo[] parameters = method.GetParameters();
                FrameLoop.Call(component, method, parameters.Length == 0 ? null
                    : new[] { value is IConvertible ? Convert.ChangeType(value, parameters[0].ParameterType) : value });
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken_, started_;

        // Runs the routine to its first yield at once; the frame loop resumes it after that.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            if (coroutine.Step())
                FrameLoop.coroutines_.Add(coroutine);
            return coroutine;
        }

        public void Invoke(string methodName, float time) => FrameLoop.invokes_.Add((this, methodName, Time.time_ + time));
    }

    public sealed class Coroutine
    {
        readonly IEnumerator routine_;
        object wait_;
        float until_;
        internal bool done_;

        internal Coroutine(IEnumerator routine) => routine_ = routine;

        // Resumes the routine once what it last yielded is over; false once it has ended.
        internal bool Step()
        {
            if (Time.time_ < until_ || (wait_ is Coroutine inner && !inner.done_))
                return true;
            try
            {
                done_ = !routine_.MoveNext();
            }
            catch (Exception e)
            {
                FrameLoop.LogException(e);
                done_ = true;
            }
            wait_ = done_ ? null : routine_.Current;
            until_ = wait_ is WaitForSeconds wait ? Time.time_ + wait.seconds_ : 0f;
            return !done_;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds_;

        public WaitForSeconds(float seconds) => seconds_ = seconds;
    }

    public static class FrameLoop
    {
        internal const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects_ = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines_ = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes_ = new List<(MonoBehaviour, string, float)>();

        // One frame: Awake and Start of new components, Update of the active ones, due Invokes, then coroutines.
        public static void Frame()
        {
            Time.Advance();
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects_.ToArray())
                if (gameObject.activeSelf)
                    foreach (Component component in gameObject.components_.ToArray())
                        if (component is MonoBehaviour behaviour)
                            behaviours.Add(behaviour);
            // Awake waits for the next frame here, whereas Unity calls it inside AddComponent on
            // an active object.
            foreach (MonoBehaviour behaviour in behaviours.FindAll(b => !b.awoken_))
            {
                behaviour.awoken_ = true;
                Call(behaviour, "Awake");
            }
            foreach (MonoBehaviour behaviour in behaviours.FindAll(b => !b.started_))
            {
                behaviour.started_ = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
                Call(behaviour, "Update");
            // A method name that is not found does nothing here, since Call skips a null method,
            // whereas Unity logs an error for it.
            foreach (var invoke in invokes_.FindAll(i => i.time <= Time.time_))
            {
                invokes_.Remove(invoke);
                Call(invoke.owner, invoke.method);
            }
            foreach (Coroutine coroutine in coroutines_.ToArray())
                if (!coroutine.Step())
                    coroutines_.Remove(coroutine);
            Array.Clear(Input.mouseButtonDown);
        }

        // Runs frames in real time until the condition holds or the seconds pass.
        public static void Run(Func<bool> until, float seconds)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!until() && clock.Elapsed.TotalSeconds < seconds)
            {
                Frame();
                Thread.Sleep(10);
            }
        }

        // Ends the scene: every object is destroyed, and the player's settings are read again.
        public static void Reset()
        {
            foreach (GameObject gameObject in objects_)
            {
                gameObject.destroyed_ = true;
                foreach (Component component in gameObject.components_)
                {
                    component.destroyed_ = true;
                    if (component is MonoBehaviour behaviour && behaviour.awoken_)
                        Call(behaviour, "OnDestroy");
                }
            }
            objects_.Clear();
            coroutines_.Clear();
            invokes_.Clear();
            PlayerPrefs.prefs_ = null;
            SceneManagement.SceneManager.loadedScene = null;
            Application.platform = RuntimePlatform.LinuxPlayer;
            AndroidJavaObject.launchExtras.Clear();
        }

        static void Call(MonoBehaviour behaviour, string method) =>
            Call(behaviour, behaviour.GetType().GetMethod(method, Methods, null, Type.EmptyTypes, null), null);

        internal static void Call(object target, MethodInfo method, object[] args)
        {
            try
            {
                method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        internal static void LogException(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 by 1920 area at the origin, whereas Unity gives the device's own safe area.
        /// </summary>
        public static Rect safeArea => new Rect { width = 1080, height = 1920 };
    }

    public static class Time
    {
        static readonly Stopwatch clock_ = Stopwatch.StartNew();
        internal static float time_;
        static float real_;
        // Above zero, each frame takes this many seconds of game time, however long it really takes.
        public static float captureDeltaTime;

        public static float realtimeSinceStartup => (float)clock_.Elapsed.TotalSeconds;
        public static float deltaTime { get; private set; }

        internal static void Advance()
        {
            float now = realtimeSinceStartup;
            deltaTime = captureDeltaTime > 0f ? captureDeltaTime : now - real_;
            real_ = now;
            time_ += deltaTime;
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        // Set by the host for one frame.
        public static readonly bool[] mouseButtonDown = new bool[3];

        public static bool GetMouseButtonDown(int button) => mouseButtonDown[button];
    }

    public sealed class SerializeField : Attribute { }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
