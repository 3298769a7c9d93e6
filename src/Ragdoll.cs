/*
 * Holds an inspector-assigned list of rigidbodies and has no behaviour.
 */
using UnityEngine;
using UnityEngine.AI;

[System.Serializable]
public class Ragdoll : MonoBehaviour
{
	public Rigidbody[] ragdollForceRigidbodies;
}
