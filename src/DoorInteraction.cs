/*
 * An openable door. At Start it registers its transform in Scene.code.doors, where the player and
 * the AI look for doors within reach. doorStatus is true while the door is open; OpenDoor swings it
 * 90 degrees about its vertical axis and CloseDoor swings it back. Each does nothing if the door is
 * already in that state.
 */
using UnityEngine;

public class DoorInteraction : MonoBehaviour
{
	public bool doorStatus;

	public void Start()
	{
		Scene.code.doors.AddItem(transform);
	}

	public void OpenDoor()
	{
		if (!doorStatus)
		{
			doorStatus = true;
			transform.localEulerAngles += new Vector3(0f, 90f, 0f);
		}
	}

	public void CloseDoor()
	{
		if (doorStatus)
		{
			doorStatus = false;
			transform.localEulerAngles -= new Vector3(0f, 90f, 0f);
		}
	}
}
