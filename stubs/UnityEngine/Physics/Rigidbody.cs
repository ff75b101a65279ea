// Stand-in for the Unity engine: Rigidbody (of unit mass). There is no physics simulation; forces only change the
// velocity it holds.
namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        // The impulse of an explosion at explosionPosition (falling off linearly to the radius), lifted by
        // upwardsModifier, added to the velocity.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius,
            float upwardsModifier, ForceMode mode)
        {
            var position = transform.position;
            var origin = explosionPosition - Vector3.up * upwardsModifier;
            var direction = position - origin;
            var distance = (position - explosionPosition).magnitude;
            if (explosionRadius > 0f && distance > explosionRadius)
                return;
            var falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            var impulse = direction.normalized * explosionForce * falloff;
            velocity += impulse;
        }
    }

    public enum ForceMode
    {
        Impulse = 1
    }
}
