/*
 * Starts a fuse when the object is enabled and, once fuseTimeAmt seconds have passed, deals its
 * ExplosiveObject more damage than its current hitPoints.
 */
using UnityEngine;

public class GrenadeObject : MonoBehaviour
{
    [HideInInspector]
    public float fuseTimeAmt;

    private float startTime;

    private ExplosiveObject ExplosiveObjectComponent;

    private WeaponBehavior WeaponBehaviorComponent;

    private void Start()
    {
        ExplosiveObjectComponent = GetComponent<ExplosiveObject>();
    }

    private void OnEnable()
    {
        // Set on every enable, so re-enabling the object restarts the fuse.
        startTime = Time.time;
    }

    private void Update()
    {
        if(startTime + fuseTimeAmt < Time.time)
        {
            ExplosiveObjectComponent.ApplyDamage(ExplosiveObjectComponent.hitPoints + 1f);
        }
    }
}
