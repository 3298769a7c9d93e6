/*
 * Holds references to a dating character's body and eyelash meshes.
 */
using UnityEngine;

public class DatingCharacter : MonoBehaviour
{
	public SkinnedMeshRenderer bodymesh;
	public SkinnedMeshRenderer eyelashMesh;

	void Start()
	{
	}
}
