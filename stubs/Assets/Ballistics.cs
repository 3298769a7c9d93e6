// Stand-in for the Ballistics asset (namespace Ballistics): a weapon shoots a bullet as a straight
// ray; the hit collider's BallisticObject gets Impact and its CrashData gets the firing gun's
// damage, which is how this game's bullets reach its hit zones.
// (ShootingType and WeaponData are the game's own, in src/Ballistics/BallisticsTypes.cs.)
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Ballistics
{
    [Serializable]
    public class BulletInfo
    {
        public float muzzleSpeed = 400f;
        public float mass = 0.01f;
        public float diameter = 0.008f;
        public float dragCoefficient = 0.3f;
        public int hitMask = -1;
    }

    public class ImpactInfo
    {
        public Weapon weapon;

        internal float damage;
    }

    public class BallisticObject : MonoBehaviour
    {
        public virtual void Impact(ImpactInfo impactInfo)
        {
        }
    }

    public class LivingBallisticObject : BallisticObject
    {
        public UnityEvent<float> OnDamage = new UnityEvent<float>();

        public override void Impact(ImpactInfo impactInfo)
        {
            base.Impact(impactInfo);
            OnDamage.Invoke(impactInfo.damage);
        }
    }

    public class WindProvider : MonoBehaviour
    {
        public virtual Vector3 WindVelocity()
        {
            return Vector3.zero;
        }
    }

    public class WeaponController : MonoBehaviour
    {
    }

    public class Weapon : MonoBehaviour
    {
        public BulletInfo bulletInfo = new BulletInfo();

        public void Shoot(Vector3 direction, Transform shooter)
        {
            Vector3 origin = transform.position;
            Transform gun = transform;
            Predicate<Collider> accept = delegate (Collider c)
            {
                return !IsUnder(c.transform, shooter) && !IsUnder(c.transform, gun);
            };
            RaycastHit hit;
            if (!Physics.RaycastFiltered(origin, direction, Mathf.Infinity, bulletInfo.hitMask, accept, out hit)) return;

            WeaponRaycast gunStats = GetComponentInParent<WeaponRaycast>();
            float damage = gunStats ? gunStats.damage : 0f;
            float piercing = gunStats ? gunStats.piercing : 0f;

            BallisticObject target = hit.collider.GetComponent<BallisticObject>();
            if (target)
            {
                target.Impact(new ImpactInfo { weapon = this, damage = damage });
            }

            CrashData zone = hit.collider.GetComponent<CrashData>();
            if (zone) zone.TakeDamage(shooter, damage, piercing);
        }

        static bool IsUnder(Transform t, Transform root)
        {
            if (root == null) return false;
            for (; t != null; t = t.parent)
            {
                if (t == root) return true;
            }
            return false;
        }
    }
}
