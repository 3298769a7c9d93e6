/*
 * Data for one dialog step: localized lines and two choices, each leading to another PlotStep,
 * plus the interaction and camera to show.
 */
using UnityEngine;

public class PlotStep : MonoBehaviour
{
	/// <summary>
	/// Filled in by PlotScene.Initiate from girlName.
	/// </summary>
	[HideInInspector]
	public Girl girl;

	public string girlName;

	public string[] dialog0;

	public string[] dialog1;

	public string[] choice0;

	public string[] choice1;

	public PlotStep choice0JumpTo;

	public PlotStep choice1JumpTo;

	public AudioClip sfx;

	public int interactionIndex;

	public bool randomCamera;

	public bool fixedCameraIndex;

	/// <summary>
	/// The default of -1 lets Interaction.Interact fall back to camera 0.
	/// </summary>
	public int cameraIndex = -1;

	public bool se8;

	public void OnDrawGizmos()
	{
	}
}
