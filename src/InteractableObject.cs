/*
 * An object the player can use. On Start it registers with the scene. Interact hands the player
 * its duration and resets the use timer. InteractDone marks it used, hides it and unregisters it.
 */
using UnityEngine;

public class InteractableObject : MonoBehaviour
{
	public bool interacted = false;
	public int interactionDuration;
	public string[] description;

	public AudioClip sndInteract;
	public AudioClip sndComplete;

	public void Start()
	{
		Scene.code.interactableObjects.AddItem(transform);
	}

	public void Interact()
	{
		PlayerControl.code.interactingObject = this;
		PlayerControl.code.isUsing = false;
		PlayerControl.code.usingTargetTime = interactionDuration;
		PlayerControl.code.usingTime = 0;


	}

	public void InteractDone()
	{
		interacted = true;
		gameObject.SetActive(false);
		Scene.code.interactableObjects.RemoveItem(transform);
	}
}
