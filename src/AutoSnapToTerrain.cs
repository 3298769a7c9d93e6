/*
 * Once a second, casts a ray straight down from 2000 units above the object, against layer 10
 * only, and moves the object to the first point hit.
 */
using UnityEngine;


public class AutoSnapToTerrain : MonoBehaviour {
    public void Start()
    {
        InvokeRepeating("CS", 0, 1);
    }

    public void CS()
    {
        Vector3 pos = transform.position + new Vector3(0, 2000, 0);
        int mask = 1 << 10;
        RaycastHit hit;
        if (Physics.Raycast(pos, Vector3.down, out  hit, 100000f, mask))
            transform.position = hit.point;
    }
	
}
