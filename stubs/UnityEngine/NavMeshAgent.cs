// Stand-in for Unity's UnityEngine.AI NavMeshAgent: no navigation mesh; the agent moves its object in a
// straight line toward `destination` at `speed`, stops within `stoppingDistance`, and turns the object
// toward its movement at up to `angularSpeed` degrees a second.
using System;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        private Vector3 m_Destination;
        private bool m_HasPath;

        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float stoppingDistance { get; set; }
        public float radius { get; set; } = 0.5f;

        // Setting a destination gives the agent a (straight) path to it.
        public Vector3 destination
        {
            get { return m_Destination; }
            set { m_Destination = value; m_HasPath = true; }
        }

        public bool hasPath { get { return m_HasPath; } }

        // Always on the (imagined) navigation mesh.
        public bool isOnNavMesh { get { return true; } }

        public float remainingDistance
        {
            get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; }
        }

        // Current velocity; set, it holds until the next frame's step recomputes it.
        public Vector3 velocity { get; set; }

        // While moving, equal to the velocity: the agent has no acceleration.
        public Vector3 desiredVelocity { get { return velocity; } }

        internal override void EngineStep(float dt)
        {
            if (!enabled || !m_HasPath)
            {
                velocity = Vector3.zero;
                return;
            }
            Transform t = transform;
            Vector3 position = t.position;
            Vector3 toTarget = m_Destination - position;
            float distance = toTarget.magnitude;
            if (distance <= stoppingDistance || distance < 1e-5f || speed <= 0f || dt <= 0f)
            {
                velocity = Vector3.zero;
                return;
            }
            Vector3 direction = toTarget * (1f / distance);
            // A full step (not past the destination): the agent ends inside the stopping distance.
            float step = Math.Min(speed * dt, distance);
            velocity = direction * speed;
            t.position = position + direction * step;

            Vector3 flat = new Vector3(direction.x, 0f, direction.z);
            if (angularSpeed > 0f && flat.sqrMagnitude > 1e-8f)
            {
                Quaternion current = t.rotation;
                Quaternion target = Quaternion.LookRotation(flat, Vector3.up);
                float angle = Quaternion.Angle(current, target);
                if (angle > 0f)
                    t.rotation = Quaternion.Slerp(current, target, Math.Min(1f, angularSpeed * dt / angle));
            }
        }
    }
}
