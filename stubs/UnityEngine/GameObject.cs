// Stand-in for Unity's GameObject and the fixed step of its player loop; Unity is not on these machines.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public string name;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }

        /// <summary>
        /// As in Unity, a new MonoBehaviour's Awake runs at once, before AddComponent returns.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.CallLifecycle("Awake");
            return component;
        }
    }

    /// <summary>
    /// What Unity does each physics step, without the physics: Start once on each enabled
    /// MonoBehaviour that has not started, then FixedUpdate on each enabled one.
    /// </summary>
    public static class PlayerLoop
    {
        public static void FixedStep(GameObject root)
        {
            MonoBehaviour[] behaviours = root.transform.GetComponentsInChildren<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabled && !b.started))
            {
                behaviour.started = true;
                behaviour.CallLifecycle("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabled))
            {
                behaviour.CallLifecycle("FixedUpdate");
            }
        }
    }
}
