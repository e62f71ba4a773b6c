// Stand-in for the Unity engine: the built-in components that the scripts use, the UI and text
// components, scene loading and navigation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A unit box at the object's position, scaled by its localScale.
    /// </summary>
    public class Collider : Component
    {
        public Bounds bounds => new Bounds(transform.position, transform.localScale);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        /// <summary>
        /// One physics step; ground friction spends the horizontal velocity.
        /// </summary>
        internal void Step()
        {
            transform.position += velocity * Engine.FrameTime;
            velocity = new Vector3(0, velocity.y, 0);
        }
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>
    /// Plays until stopped; what the player hears is written as a line naming the object.
    /// </summary>
    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public bool mute { get; set; }

        public void Play()
        {
            isPlaying = true;
            if (!mute)
            {
                Console.WriteLine("Sound: " + gameObject.name);
            }
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value { get; set; }
        public float maxValue { get; set; } = 1;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The new scene replaces the old at the start of the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// All the world is walkable: a path is ready at once and the agent goes straight to it.
    /// </summary>
    public class NavMeshAgent : Component
    {
        private Vector3? destination;

        public float speed { get; set; } = 3.5f;
        public bool updateUpAxis { get; set; } = true;
        public bool pathPending => false;
        public float remainingDistance => destination.HasValue ? Vector3.Distance(transform.position, destination.Value) : 0;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        public void ResetPath()
        {
            destination = null;
        }

        internal void Move()
        {
            if (destination.HasValue)
            {
                Vector3 to = destination.Value - transform.position;
                float step = speed * Time.deltaTime;
                transform.position = to.magnitude <= step ? destination.Value : transform.position + to * (step / to.magnitude);
            }
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }
}
