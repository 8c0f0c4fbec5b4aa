// Stand-in for Unity's Transform; Unity is not on these machines.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Position and rotation are world values: SetParent keeps them, as Unity's does, and moving a
    /// parent later does not carry its children.
    /// </summary>
    public class Transform : Component
    {
        private Transform parent;
        private readonly List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
        public Vector3 forward => rotation * new Vector3(0f, 0f, 1f);

        public Transform Find(string name)
        {
            return children.FirstOrDefault(child => child.gameObject.name == name);
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }

        internal IEnumerable<Component> ComponentsInChildren()
        {
            return gameObject.components.Concat(children.SelectMany(child => child.ComponentsInChildren()));
        }
    }
}
