/*
 * Once a second, after a one-second delay, tells the first child at random (50/50) to start or
 * stop firing. It then refills that child's WeaponRaycast magazine to 100.
 */
using UnityEngine;

public class Autofire : MonoBehaviour {

    void Start()
    {
        InvokeRepeating("CS", 1, 1);
    }

    void CS()
    {
        if (transform.GetChild(0))
        {
            if (Random.Range(0f, 1f) < 0.5)
                transform.GetChild(0).SendMessage("Trigger", SendMessageOptions.DontRequireReceiver);
            else
                transform.GetChild(0).SendMessage("StopTrigger", SendMessageOptions.DontRequireReceiver);

            transform.GetChild(0).GetComponent<WeaponRaycast>().curMag = 100;
        }
    }
}
