/*
 * A world object that the crosshair can trigger. crosshairRaycast calls TrigegrInteraction on every
 * frame the left button is held over it; the first call marks it triggered and later calls change
 * nothing.
 */
using UnityEngine;

public class InteractiveObject : MonoBehaviour
{
	public bool triggered;

	public void TrigegrInteraction()
	{
		triggered = true;
	}
}
