/*
 * Hit zone on a body part: on Start every type except Head is tagged "Flesh", and TakeDamage
 * routes hits to the ID component on mainObj by zone type.
 */
using UnityEngine;

public class CrashData : MonoBehaviour
{
	public enum CrashType
	{
		Other = 1,
		Head,
		Body,
		Limb,
		OilBox,
		Rudder,
		Engine
	}

	public CrashType crashtype = CrashType.Other;
	public GameObject mainObj;

	public void Start()
	{
		if (crashtype != CrashType.Head)
		{
			gameObject.tag = "Flesh";
		}
	}

	public void TakeDamage (Transform source, float damage, float piercing)
	{
		// Only Head, Body and Limb reach ID; other types, or a mainObj without ID, ignore the hit,
		// and limb hits drop the piercing value.
		ID id = mainObj.GetComponent<ID>();

		if (id != null)
		{ 
			if(crashtype == CrashType.Head)
			{
				id.HitHead(source,damage, piercing);
			}
			else if (crashtype == CrashType.Body)
			{
				id.HitTorso(source, damage, piercing);
			}
			else if (crashtype == CrashType.Limb)
			{
				id.HitLimbs(source, damage);
			}
		}
	}

	void GenerateBlood (Collision col)
	{
		


	}



}
