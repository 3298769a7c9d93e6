/*
 * Holds a dating step's cost, icon, affection requirement and localized replies, and on Start
 * collects every child Interaction, inactive ones included.
 */
using UnityEngine;

[System.Serializable]
public class DatingReply
{
	[Multilingual]
	public string[] reply;
}

public class DatingAction : MonoBehaviour
{
	public int cost;
	public Texture2D icon;
	public int affectionRequirement;
	public Interaction[] linkToInteractions;

	[Header("Reactions")]
	public DatingReply[] positiveReplies;

	void Start()
	{
		linkToInteractions = GetComponentsInChildren<Interaction>(true);

	}


}
