/*
 * An area blast. Explode makes the object inert, then spawns the effect and sound. It walks
 * Scene.code.allCharacters, scaling damage by distance and line of sight and applying stun. It
 * then sends a screen effect to the player's camera based on distance, and finally deactivates the
 * object.
 */
using System.Collections;
using UnityEngine;

public class Explosive : MonoBehaviour
{
	public Transform owner;

	public GameObject destroyObj;

	public bool triggerOnStart;

	public float damage;

	public float radius = 55f;

	public Transform explotionFx;

	public AudioClip sfxClose;

	public float pitch;

	public int sharpenelNum;

	public float stunLength;

	public void Start()
	{
		// A pitch of zero is treated as unset and becomes normal pitch 1.
		if (pitch == 0f)
		{
			pitch = 1f;
		}
	}

	public void Explode()
	{
		// Disabling the collider and making the rigidbody kinematic stop the object from colliding
		// or moving once it has gone off.
		if (GetComponent<Collider>() != null)
		{
			GetComponent<Collider>().enabled = false;
		}
		if (GetComponent<Rigidbody>() != null)
		{
			GetComponent<Rigidbody>().isKinematic = true;
		}
		if (explotionFx != null)
		{
			Transform explosion = Object.Instantiate(explotionFx, base.transform.position, Quaternion.identity);
			Vector3 position = explosion.position;
			position.y += 1f;
			explosion.position = position;
		}
		PlayAudioAtPos.PlayClipAt(sfxClose, base.transform.position, 1f, 1f, pitch, 1000f, 2000f, 1f);
		int layerMask = 512;
		int layerMask2 = 2048;
		int layerMask3 = 4;
		int layerMask4 = 65536;
		int layerMask5 = 131072;
		int layerMask6 = 1048576;
		// Inverting the OR of these bits gives a mask of every layer except these six for the
		// line-of-sight test.
		layerMask = ~(layerMask | layerMask2 | layerMask3 | layerMask4 | layerMask5 | layerMask6);
		foreach (Transform item in Scene.code.allCharacters.items)
		{
			float distance = Vector3.Distance(base.transform.position, item.position);
			float hitDamage = damage;
			if (!(distance < radius))
			{
				continue;
			}
			// Damage falls linearly to zero at the edge: damage 100, radius 55 and distance 11
			// give 100 * 44 / 55 = 80.
			hitDamage *= (radius - distance) / radius;
			// Anything hit between the blast and the character's eye halves the damage, so 80
			// becomes 40.
			if (Physics.Linecast(base.transform.position, item.GetComponent<ID>().eye.position, out var _, layerMask))
			{
				hitDamage *= 0.5f;
			}
			if (hitDamage > 0f)
			{
				// A random 0.5-1.5 factor follows, with a 10 in 100 chance to double; every hit
				// lands on the torso, and 20 in 100 also hit the head with the same amount.
				hitDamage *= Random.Range(0.5f, 1.5f);
				if (Random.Range(0, 100) < 10)
				{
					hitDamage *= 2f;
				}
				item.GetComponent<ID>().HitTorso(owner, hitDamage, 0.5f);
				if (Random.Range(0, 100) < 20)
				{
					item.GetComponent<ID>().HitHead(owner, hitDamage, 0.5f);
				}
			}
			// Stun applies to every character inside the radius, whether or not damage was dealt.
			if (stunLength > 0f && distance < radius)
			{
				item.GetComponent<ID>().Stun(stunLength);
			}
		}
		float playerDistance = Vector3.Distance(PlayerControl.code.transform.position, base.transform.position);
		float amount = 30f - playerDistance;
		// Applies only within 20 units of the player, with amount (30 - distance) * 15; 10 units
		// away gives 300, and the range runs from 150 at the edge to 450 at the centre.
		if (playerDistance < 20f)
		{
			amount *= 15f;
			RPGCamera.code.HitScreenEffect(amount);
		}
		base.gameObject.SetActive(false);
	}

	public IEnumerator ApplyForce()
	{
		yield return new WaitForSeconds(0.05f);
	}
}
