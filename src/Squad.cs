/*
 * Spawns a squad and reports its losses. Start runs once, guarded by generated: it registers each
 * child transform as a spawner and starts one staggered GenerateUnit per unit prefab. Each unit
 * gets the squad's side, a random spawner that is then removed, an optional goal or follow target,
 * and the weapon at the same index. AllDead, the count methods and MarkLastEnemy read the "D" tag
 * of the spawned units.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Squad : MonoBehaviour
{
	bool generated;
	public bool isFriendly;
	public CommonArray generatedUnits;
	public Transform[] units;
	public Transform[] weapons;
	public CommonArray spawners;
	//goal
	public Transform strategicGoal;
	public bool gotoplayer = false;
	public void Start()
	{
		if (!generated)
		{
			generated = true;
			foreach (Transform t in transform)
			{
				spawners.AddItem(t);
			}
			for (int i = 0; i < units.Length; i++)
			{
				StartCoroutine(GenerateUnit(i));
			}
		}
	}

	IEnumerator GenerateUnit (int i)
	{
		// Unit i waits 0.1 + 0.15·i seconds, so unit 2 spawns at 0.4 s.
		yield return new WaitForSeconds(0.1f + 0.15f * i);
		Transform obj = Utility.Instantiate(units[i]);
		obj.GetComponent<ID>().isFriendly = isFriendly;
		generatedUnits.AddItem(obj);
		// Each spawner is removed once used, so there must be at least as many child spawners as
		// units.
		Transform datSpw = spawners.items[Random.Range(0,spawners.items.Count)];
		if (datSpw) spawners.RemoveItem(datSpw);
		obj.position = datSpw.position + new Vector3(Random.Range(-0.2f, 0.2f), 0, Random.Range(-0.2f, 0.2f));


		//Extral
		if (strategicGoal)
		{
			obj.GetComponent<Character>().strategicGoalTarget = strategicGoal;
		}

		if (gotoplayer)
		{
			obj.GetComponent<Character>().SetFollowGoal(PlayerControl.code.girlsSpawningPoints[0], 10f);
		}

		//Weapon
		Transform wpPrefab = weapons[i];

		if (wpPrefab)
		{

			if (wpPrefab.GetComponent<Item>().slotType == SlotType.pistol)
			{ obj.GetComponent<Girl>().pistol = wpPrefab; }
			else {
				obj.GetComponent<Girl>().rifle = wpPrefab;
			}
		}

	}

	public bool AllDead ()
	{
		//default
		if (!generated) return false;

		// Before Start the squad never counts as dead. Afterwards, destroyed units are skipped, so
		// an empty list, or units all destroyed or tagged "D", returns true.
		bool allDead = true;

		foreach(Transform t in generatedUnits.items)
		{
			if(t)
			{
				if(t.tag != "D")
				{
					allDead = false;
					break;
				}
			}
		}
		return allDead;
	}


	public int GetDeadEnemiesCount ()
	{
		int count = 0;
		foreach (Transform t in generatedUnits.items)
		{
			if (t)
			{
				// Here destroyed units count as dead, while GetAliveEnemiesCount skips them.
				if (t.tag == "D")
				{
					count++;
				}
			}
			else {
				count ++;
			}
		}
		return count;
	}

	public int GetAliveEnemiesCount ()
	{
		int count = 0;
		foreach (Transform t in generatedUnits.items)
		{
			if (t)
			{
				if (t.tag != "D")
				{
					count++;
				}
			}
		}
		return count;
	}

	public void MarkLastEnemy ()
	{
		int aliveCount = GetAliveEnemiesCount();
		// Icons are enabled only when one or two units remain alive.
		if(aliveCount > 0 && aliveCount <= 2)
		{
			foreach(Transform t in generatedUnits.items)
			{
				if (t)
				{
					if (t.tag != "D")
					{
						t.GetComponent<MapIcon>().EnableForDuration(10000);

					}
				}
			}
		}
	}
}
