/*
 * Once per second, flags every character within 8 units of the grenade as inSmoke; this code never
 * clears that flag.
 */
using UnityEngine;

public class SmokeGrenade : MonoBehaviour
{

	void Start ()
	{
		InvokeRepeating("CS", 1f,1f);
	}

	void CS ()
	{
		foreach (Transform t in Scene.code.allCharacters.items)
		{
			if (t && Vector3.Distance(transform.position, t.position) < 8f)
			{
				t.GetComponent<ID>().inSmoke = true;
			}
		}
	}
}
