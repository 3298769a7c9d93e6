/*
 * Registers itself in Scene.code.waypoints, replaces a zero radius with 20, and draws that radius
 * in the editor.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour {

	public float radius;

	public float stopTime;

	[HideInInspector]
	public Color gizmosColor;

	[HideInInspector]
	public bool dontShowGizmos;

	public void Start()
    {
        if (radius == 0)
        {
			radius = 20;
        }
		Scene.code.waypoints.AddItem (transform);
	}

	public void OnDrawGizmos()
    {
		if(!dontShowGizmos){
			// Alpha is forced to 1, so an unset color draws opaque black.
			gizmosColor.a = 1;
			Gizmos.color = gizmosColor;
			Gizmos.DrawWireSphere(transform.position, radius);
		}
	}
}
