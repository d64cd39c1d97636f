// Stand-in for the Unity engine (UnityEngine): the 2D physics types. No solver: a body moves by
// its velocity under gravity, and the host reports contacts (Host.Contact). Not Unity's code.
namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float angularVelocity;
        public bool isKinematic;
        public float mass = 1f;

        /// <summary>
        /// An impulse changes the velocity by force / mass; a force does so over one physics step.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
        }

        internal void Step(float dt)
        {
            if (isKinematic)
                return;
            velocity += new Vector2(0f, -9.81f) * gravityScale * dt;
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    /// <summary>
    /// A contact with another object, built by the host for SendMessage.
    /// </summary>
    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; private set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }
}
