/*
 * The fuse of a thrown grenade, beside its Explosive. Trigger lights it; after fuseTime seconds the
 * grenade comes to rest on whatever lies below it, as it would after its drop from above the
 * target, and its Explosive goes off. Triggering again restarts the fuse.
 */
using UnityEngine;

public class Grenade : MonoBehaviour
{
	public float fuseTime = 5f;

	public void Trigger()
	{
		CancelInvoke("Detonate");
		Invoke("Detonate", fuseTime);
	}

	void Detonate()
	{
		// The grenade's own collider is switched off so the ray finds the ground under it;
		// Explode switches it off anyway.
		if (GetComponent<Collider>() != null)
		{
			GetComponent<Collider>().enabled = false;
		}
		RaycastHit hit;
		if (Physics.Raycast(transform.position, Vector3.down, out hit))
		{
			transform.position = hit.point;
		}
		GetComponent<Explosive>().Explode();
	}
}
