// Stand-in for Unity's Rigidbody; Unity is not on these machines.
namespace UnityEngine
{
    /// <summary>
    /// No gravity, collisions or simulation: the Move calls place the transform at once, and the
    /// velocities stay what was last set.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public Vector3 linearVelocity { get; set; }
        public Vector3 angularVelocity { get; set; }

        public void MovePosition(Vector3 newPosition)
        {
            transform.position = newPosition;
        }

        public void MoveRotation(Quaternion newRotation)
        {
            transform.rotation = newRotation;
        }
    }
}
