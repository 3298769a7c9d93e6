/*
 * One node of a branching dialog tree built from the transform hierarchy: Setup makes each child
 * Interplay a follow-up whose dependency is this node. Click answers at once, or, when the node
 * names a different interaction than the current one, plays a blackout and answers 0.8 seconds
 * later.
 */
using UnityEngine;

public class Interplay : MonoBehaviour
{
	public string[] question;

	public string[] answer;

	public bool negative;

	public float affectionAmount;

	public Interplay[] nextInterplays;

	public Interplay dependency;

	public int affectionRequirement;

	public bool se18;

	public int interactionIndex;

	public int cameraIndex;

	public AudioClip sfx;

	public string[] props;

	public string[] takeOffClothes;

	public bool completed;

	public bool clickedOnce;

	public bool hideAfterComplete;

	private void Start()
	{
		clickedOnce = false;
		completed = false;
		Setup();
	}

	public void Setup()
	{
		completed = false;
		nextInterplays = new Interplay[base.transform.childCount];
		for (int i = 0; i < base.transform.childCount; i++)
		{
			nextInterplays[i] = base.transform.GetChild(i).GetComponent<Interplay>();
			nextInterplays[i].completed = false;
			nextInterplays[i].dependency = this;
		}
	}

	public void Click()
	{
		if (interactionIndex >= 0)
		{
			// Interactions are compared by object name, not by reference.
			if (Global.code.curInteraction.name != Global.code.curScene.GetComponent<PlotScene>().interactions[interactionIndex].name)
			{
				Global.code.blackoutEffect.Rewind("blackout effect");
				Global.code.blackoutEffect.Play("blackout effect");
				// Cancelling first stops repeated clicks during the blackout from queueing several
				// delayed answers.
				CancelInvoke("ChangeInteraction");
				Invoke("ChangeInteraction", 0.8f);
			}
			else
			{
				Done();
			}
		}
		else
		{
			Done();
		}
	}

	private void ChangeInteraction()
	{
		Done();
		// Moves the scene root back to the origin after the delayed answer.
		Global.code.curScene.transform.position = Vector3.zero;
	}

	private void Done()
	{
		// The answer is indexed by language; an empty array shows no bubble.
		if (answer.Length != 0)
		{
			Global.code.uiAgent.ShowDialogBubble(answer[Global.code.uiSettings.language]);
		}
		if (nextInterplays.Length != 0)
		{
			foreach (Interplay next in nextInterplays)
			{
				next.completed = false;
			}
		}
	}
}
