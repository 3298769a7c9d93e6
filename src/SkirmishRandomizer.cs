/*
 * In Awake, moves center to a random x and z within range of this object, then drops it onto the
 * first collider below.
 */
using UnityEngine;

public class SkirmishRandomizer : MonoBehaviour
{
    public Transform center;
    public float range;

    private void Awake()
    {
        center.position = transform.position + new Vector3(Random.Range(-range, range), 100f, Random.Range(-range, range));
        // The ray starts 200 units above this object; if it hits nothing, center stays there.
        center.position += new Vector3(0, 100f, 0);
        RaycastHit hit;
        if (Physics.Raycast(center.position, Vector3.down, out hit, 100000f))
        {
            center.position = hit.point;
        }

    }

    public void OnDrawGizmos()
    {
        if (Application.isEditor)
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireSphere(transform.position, range);
        }
    }
}
