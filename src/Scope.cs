/*
 * Component that only stores a zoompos vector for this scope object.
 */
using UnityEngine;

public class Scope : MonoBehaviour
{
	public Vector3 zoompos;
}
