/*
 * Puts the object back at its start once it is more than 10 units behind the main camera along z.
 */
using UnityEngine;

public class SimpleLODTredMill : MonoBehaviour
{
    Vector3 startPosition;

    void Start()
    {
        startPosition = this.transform.position;
    }

    void Update()
    {
        if (this.transform.position.z < Camera.main.transform.position.z - 10)
            this.transform.position = startPosition;
    }
}
