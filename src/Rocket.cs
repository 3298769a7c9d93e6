/*
 * Every frame after Start caches the Rigidbody, pushes it along its own forward axis with
 * engineForce.
 */
using UnityEngine;
using UnityEngine.AI;

[System.Serializable]
public class Rocket : MonoBehaviour
{
	public Rigidbody rigid;

	public int engineForce;

	public void Start()
	{
		rigid = GetComponent<Rigidbody>();
	}
	public void Update()
	{
		if (rigid != null)
		{
			rigid.AddForce(transform.forward * engineForce);
		}
	}
}
