// Stand-in for the Unity engine: objects, components and transforms, as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// The object goes at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.destroyed.Add(obj);
        }

        /// <summary>
        /// An active copy of a GameObject and its components (member-wise), named "NAME(Clone)".
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            // The clone is active even when the original is not, while Unity's clone keeps the
            // original's active state. Fields are copied member-wise, so references to the
            // original's objects still point there, whereas Unity remaps them to the clone.
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.Attach(clone);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also sends OnEnable or OnDisable.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T { gameObject = this });
        }

        internal Component Attach(Component component)
        {
            components.Add(component);
            Engine.fresh.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine at once up to its first yield; the engine carries it on.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.StopCoroutine(routine);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            StartCoroutine(Repeat(methodName, time, repeatRate));
        }

        private IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Engine.Send(this, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    /// <summary>
    /// There is no hierarchy, so local and world rotation are one value.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Quaternion localRotation
        {
            get => rotation;
            set => rotation = value;
        }

        public Vector3 forward
        {
            get
            {
                double pitch = Radians(rotation.eulerAngles.x), yaw = Radians(rotation.eulerAngles.y);
                return new Vector3((float)(Math.Sin(yaw) * Math.Cos(pitch)), (float)-Math.Sin(pitch),
                    (float)(Math.Cos(yaw) * Math.Cos(pitch)));
            }
        }

        public Vector3 right
        {
            get
            {
                double yaw = Radians(rotation.eulerAngles.y);
                return new Vector3((float)Math.Cos(yaw), 0, (float)-Math.Sin(yaw));
            }
        }

        public void Rotate(Vector3 eulers)
        {
            // The angles are added here, whereas Unity composes the rotation in local space, which
            // gives another result when more than one axis turns.
            Vector3 angles = rotation.eulerAngles + eulers;
            rotation = Quaternion.Euler(angles.x, angles.y, angles.z);
        }

        public void LookAt(Transform target)
        {
            Vector3 to = target.position - position;
            double flat = Math.Sqrt(to.x * to.x + to.z * to.z);
            rotation = Quaternion.Euler((float)Degrees(Math.Atan2(-to.y, flat)), (float)Degrees(Math.Atan2(to.x, to.z)), 0);
        }

        private static double Radians(float degrees) => degrees * Math.PI / 180;
        private static double Degrees(double radians) => radians * 180 / Math.PI;
    }
}
