// Stand-in for the Realistic Eye Movements asset (namespace RealisticEyeMovements): the eye and head
// controllers keep the values src sets on them and the target they are given.
using UnityEngine;

namespace RealisticEyeMovements
{
    public class EyeAndHeadAnimator : MonoBehaviour
    {
        public float headChangeToNewTargetSpeed = 1f;
        public float headTrackTargetSpeed = 1f;
    }

    public class LookTargetController : MonoBehaviour
    {
        public float lookAtPlayerRatio = 0.1f;
        public float stareBackFactor = 0f;

        // The transform the eyes and head look at, set by SetTarget.
        internal Transform target;

        public void SetTarget(Transform newTarget)
        {
            target = newTarget;
        }
    }
}
