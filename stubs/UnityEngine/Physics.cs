// A stand-in for the Unity engine: sphere colliders, character controller, rigidbody, raycasts.
namespace UnityEngine
{
    /// <summary>A sphere of the given radius around its transform.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public float radius = 0.5f;

        internal bool Overlaps(Collider other) =>
            Vector3.Distance(transform.position, other.transform.position) < radius + other.radius;
    }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion) => transform.position = transform.position + motion;

        /// <summary>Speed per second; its y part is left out.</summary>
        public void SimpleMove(Vector3 speed) => Move(new Vector3(speed.x, 0, speed.z) * Time.deltaTime);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        internal void Tick() => transform.position = transform.position + velocity * Time.deltaTime;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>The nearest collider on the ray, leaving out those that hold the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float nearest = float.MaxValue;
            foreach (Collider collider in Object.FindObjectsOfType(typeof(Collider)))
            {
                Vector3 toCenter = collider.transform.position - origin;
                float along = Vector3.Dot(toCenter, d);
                float missSquared = Vector3.Dot(toCenter, toCenter) - along * along;
                float r2 = collider.radius * collider.radius;
                if (!collider.enabled || toCenter.magnitude <= collider.radius || along < 0 || missSquared > r2)
                    continue;
                float distance = along - System.MathF.Sqrt(r2 - missSquared);
                if (distance < nearest)
                {
                    nearest = distance;
                    hitInfo.transform = collider.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }
}
