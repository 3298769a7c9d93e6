/*
 * A spawn point that, at Start, can first drop onto the ground below and then registers its
 * transform in exactly one Scene list. It checks isPlayer, isCivilian and isFriendly in that order
 * and defaults to the enemy list.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
	public bool isPlayer;

	public bool isCivilian;

	public bool isFriendly;

	public bool snapAtStart;

	public void Start()
	{
		if (snapAtStart)
		{
			Snap();
		}
		if (isPlayer)
		{
			Scene.code.playerSpawners.AddItem(base.transform);
		}
		else if (isCivilian)
		{
			Scene.code.civilianSpawners.AddItem(base.transform);
		}
		else if (isFriendly)
		{
			Scene.code.friendlySpawners.AddItem(base.transform);
		}
		else
		{
			Scene.code.enemySpawners.AddItem(base.transform);
		}
	}

	public void OnDrawGizmos()
	{
	}

	public void Snap()
	{
		// Casts down from 100 units above, so ground up to 100 units above the point is also
		// found; on a miss the position stays put.
		if (Physics.Raycast(base.transform.position + new Vector3(0f, 100f, 0f), Vector3.down, out var hitInfo, 100000f))
		{
			base.transform.position = hitInfo.point;
		}
	}
}
