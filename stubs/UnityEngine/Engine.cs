// Stand-in for the Unity engine: Engine does what Unity's runtime does for the scripts (scenes,
// the frame loop, messages, coroutines, contacts) and takes the input that the host sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        /// <summary>
        /// Scene builders by name; the host fills it.
        /// </summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> fresh = new List<Component>();
        internal static readonly List<Object> destroyed = new List<Object>();
        internal static string pendingScene;
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static int frame;

        public static string SceneName { get; private set; }
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>
        /// Scaled time since the host started.
        /// </summary>
        public static double Now { get; private set; }

        public static bool QuitRequested { get; set; }

        public static void SetAxis(string axisName, float value)
        {
            Input.axes[axisName] = value;
        }

        /// <summary>
        /// A key pressed for the next frame.
        /// </summary>
        public static void Press(KeyCode key)
        {
            Input.pressed.Add(key);
        }

        public static void Touch(GameObject a, GameObject b)
        {
            Contact("OnTriggerEnter", a, b);
        }

        public static void Leave(GameObject a, GameObject b)
        {
            Contact("OnTriggerExit", a, b);
        }

        public static void Frame()
        {
            frame++;
            if (pendingScene != null)
            {
                SceneName = pendingScene;
                pendingScene = null;
                objects.Clear();
                fresh.Clear();
                destroyed.Clear();
                coroutines.Clear();
                Scenes[SceneName]();
            }
            Now += Time.deltaTime;

            // Awake, Start and OnValidate are sent together in the first frame after a component
            // is added to an active object. In Unity, Awake runs inside AddComponent, Start runs
            // before the first Update, and OnValidate runs only in the editor.
            List<Component> starting = fresh.FindAll(c => c.gameObject.activeSelf);
            fresh.RemoveAll(starting.Contains);
            foreach (string message in new[] { "OnValidate", "Awake", "Start" })
            {
                starting.ForEach(c => Send(c, message));
            }

            // The components of active objects, once a frame; those added from here on wait for Start.
            List<Component> live = objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();
            if (Time.timeScale != 0)
            {
                live.ForEach(c => Send(c, "FixedUpdate"));
                live.OfType<Rigidbody>().ToList().ForEach(body => body.Step());
            }
            live.ForEach(c => Send(c, "Update"));
            live.OfType<NavMeshAgent>().ToList().ForEach(agent => agent.Move());

            foreach (Coroutine coroutine in coroutines.ToList())
            {
                bool due = coroutine.frame != frame && Now + 1e-5 >= coroutine.resumeAt;
                // Coroutines of an inactive object wait here and resume when it is active again,
                // whereas Unity stops them when the object is deactivated.
                if (due && coroutine.owner.gameObject.activeSelf && !Advance(coroutine))
                {
                    coroutines.Remove(coroutine);
                }
            }

            foreach (Object gone in destroyed)
            {
                if (gone is Component component)
                {
                    component.gameObject.components.Remove(component);
                }
                objects.Remove(gone as GameObject);
            }
            destroyed.Clear();
            coroutines.RemoveAll(c => !objects.Contains(c.owner.gameObject) || !c.owner.gameObject.components.Contains(c.owner));
            Input.pressed.Clear();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            if (Advance(coroutine))
            {
                coroutines.Add(coroutine);
            }
            return coroutine;
        }

        internal static void StopCoroutine(Coroutine coroutine)
        {
            coroutines.Remove(coroutine);
        }

        /// <summary>
        /// Sends a message to a script that declares it, public or private; an IEnumerator one runs
        /// as a coroutine. An exception is logged, as Unity does, and the frame goes on.
        /// </summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            if (!(target is MonoBehaviour script) || !target.gameObject.activeSelf)
            {
                return;
            }
            (Type, string) key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = messages[key] = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                if (method?.Invoke(target, args) is IEnumerator routine)
                {
                    script.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        private static bool Advance(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message);
                return false;
            }
            coroutine.frame = frame;
            coroutine.resumeAt = coroutine.routine.Current is WaitForSeconds wait ? Now + wait.seconds : 0;
            return true;
        }

        private static void Contact(string message, GameObject a, GameObject b)
        {
            // Any pair of objects gets the messages, with or without a Rigidbody or a trigger.
            // Unity sends trigger messages only on a physics overlap where one object has a
            // Rigidbody and one collider is a trigger.
            a.components.ToList().ForEach(c => Send(c, message, b.GetComponent<Collider>()));
            b.components.ToList().ForEach(c => Send(c, message, a.GetComponent<Collider>()));
        }
    }
}
