/*
 * A story episode owned by a Girl. Starting one second after Start and every second after that, CS
 * recomputes unlocked from the owner's state.
 */
using UnityEngine;

public class Plot : MonoBehaviour
{
	public string[] plotName;

	public string combatSceneName;

	public bool unlocked;

	public bool completed;

	public bool isRescuePlot;

	public int basicRewards;

	public bool commingSoon;

	public string commingDate;

	public int interactionIndex;

	public int defaultClothesIndex;

	public int defaultHairIndex;

	public Texture2D icon;

	[HideInInspector]
	public Girl girl;

	public int affectionRequirement;

	public IdleDialog[] idleDialogs;

	public bool extention;

	private void Start()
	{
		InvokeRepeating("CS", 1f, 1f);
	}

	public void Setup()
	{
		girl = base.transform.parent.GetComponent<Girl>();
	}

	private void CS()
	{
		if (girl)
		{
			// Unlocked only when the girl is unlocked and her affectionLevel is at least
			// affectionRequirement; for example, level 3 against a requirement of 3 unlocks. With
			// no girl, the flag is left as it is.
			if (!girl.unlocked || girl.affectionLevel < affectionRequirement)
			{
				unlocked = false;
			}
			else
			{
				unlocked = true;
			}
		}
	}
}
