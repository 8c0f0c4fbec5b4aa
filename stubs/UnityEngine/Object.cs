// Stand-in for Unity's UnityEngine.Object and its component classes; Unity is not on these machines.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Looks at its own object first, then down the children; every object is active here, so
        /// includeInactive changes nothing.
        /// </summary>
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return transform.ComponentsInChildren().OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return transform.ComponentsInChildren().OfType<T>().ToArray();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Unity calls the lifecycle methods by name, whatever their access; one that the script
        /// does not declare is skipped.
        /// </summary>
        internal void CallLifecycle(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
            {
                ((Action)Delegate.CreateDelegate(typeof(Action), this, method))();
            }
        }
    }
}
