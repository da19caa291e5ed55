// Stand-in for UnityEngine's NavMeshAgent (engine not available here): walks straight toward its destination on open
// ground at `speed` (keeping its height) and turns to face the way it goes at `angularSpeed`.
using System;

namespace UnityEngine
{
    public class NavMeshAgent : Behaviour
    {
        Vector3 destination;
        bool hasPath;

        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;

        /// <summary>
        /// SetDestination always returns true and the agent then walks straight there, unlike
        /// Unity, which plans a path on the NavMesh and can return false.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        void Update()
        {
            if (!hasPath) return;
            Vector3 to = destination - transform.position;
            to.y = 0f;
            float dist = to.magnitude;
            if (dist < 1e-4f)
            {
                hasPath = false;
                return;
            }
            Vector3 dir = to * (1f / dist);
            float dt = Time.deltaTime;
            if (updateRotation)
            {
                Vector3 f = transform.rotation * Vector3.forward;
                float yaw = (float)Math.Atan2(f.x, f.z) * Mathf.Rad2Deg;
                float want = (float)Math.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
                float turn = ((want - yaw) % 360f + 540f) % 360f - 180f;
                transform.rotation = Quaternion.Euler(0f, yaw + Mathf.Clamp(turn, -angularSpeed * dt, angularSpeed * dt), 0f);
            }
            if (updatePosition)
            {
                // The agent moves at full speed at once and never reads acceleration, unlike
                // Unity, which ramps up to speed.
                float step = Math.Min(speed * dt, dist);
                transform.position += dir * step;
                if (step >= dist) hasPath = false;
            }
        }
    }
}
