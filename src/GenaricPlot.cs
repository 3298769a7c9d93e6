/*
 * Data for one plot: localized name, unlock state, cost, scene index, icon, affection requirement
 * and idle dialogs.
 */
using UnityEngine;

public class GenaricPlot : MonoBehaviour
{
	[Multilingual]
	public string[] plotName;
	public bool unlocked;
	public int cost;
	public int sceneTypeIndex;
	public Texture2D icon;
	public int affectionRequirement;
	public IdleDialog[] idleDialogs;
}
