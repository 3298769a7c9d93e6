// Stand-in for Unity Standard Assets cameras (namespace UnityStandardAssets.Cameras): the target
// follower base, which calls FollowTarget each frame, and the wall-clip component's distance.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public abstract class AbstractTargetFollower : MonoBehaviour
    {
        [SerializeField] protected Transform m_Target;

        protected abstract void FollowTarget(float deltaTime);

        public virtual void SetTarget(Transform newTransform)
        {
            m_Target = newTransform;
        }

        void LateUpdate()
        {
            FollowTarget(Time.deltaTime);
        }
    }

    public class ProtectCameraFromWallClip : MonoBehaviour
    {
        // The distance the camera keeps from its pivot when no wall is in the way.
        public float targetdist = 4f;
    }
}
