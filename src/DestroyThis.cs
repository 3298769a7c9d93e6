/*
 * Each time the object is enabled, it may schedule deactivation or destruction after time seconds,
 * depending on disable.
 */
using UnityEngine;

public class DestroyThis : MonoBehaviour
{
    public bool disable;

    public float time;

    public float decaySpeed;

    public float chance;

    public void OnEnable()
    {
        Do();
    }

    public void Do()
    {
        // With chance 0 it always schedules; otherwise about chance of the calls do, so 0.3 gives
        // roughly 30%. CancelInvoke stops repeated enables from stacking timers.
        if (chance == 0f || !(Random.Range(0f, 1f) > chance))
        {
            CancelInvoke("Destroy");
            Invoke("Destroy", time);
        }
    }

    public void Destroy()
    {
        if (disable)
        {
            base.gameObject.SetActive(value: false);
        }
        else
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }
}
