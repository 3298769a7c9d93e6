/*
 * A marker object that moves to layer 2 at Start and, one frame later, hides its mesh and makes
 * its collider solid.
 */
using System.Collections;
using UnityEngine;

public class EVPoint : MonoBehaviour
{
	public bool init;

	public void Start()
	{
		base.gameObject.layer = 2;
		StartCoroutine(Initiate());
	}

	public IEnumerator Initiate()
	{
		// The changes below wait one frame, so they happen after Start has returned.
		yield return null;
		if (GetComponent<MeshRenderer>() != null)
		{
			GetComponent<MeshRenderer>().enabled = false;
		}
		GetComponent<Collider>().isTrigger = false;
	}
}
