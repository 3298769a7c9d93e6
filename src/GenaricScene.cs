/*
 * Runs a timed date scene. Initiate gathers the child DatingActions and Interactions, picks a
 * random outfit prefab for the selected girl by dress code, and starts CS once per second. CS
 * steps through the actions with a random 5 or 6 tick gap, playing a blackout and, 0.8 s later, a
 * random linked Interaction with a reply bubble. Once every action has run it ends the date and
 * grants affection.
 */
using UnityEngine;

public class GenaricScene : MonoBehaviour
{
	public Interaction[] interactions;
	public DatingAction[] actions;
	public AudioClip music;
	public ReflectionProbe[] reflectionProbes;
	public Girl curGirl;
	public DressCode dressCode;


	Interaction curInteraction;
	int timer;
	public int nextActionStepCD = 0;
	public int curStep = 0;
	DatingAction curAction;

	void Awake()
	{
		reflectionProbes = GetComponentsInChildren<ReflectionProbe>();
	}

	public void Refresh()
	{
		actions = GetComponentsInChildren<DatingAction>(true);
		interactions = GetComponentsInChildren<Interaction>(true);
	}

	public void Start()
	{

		if (music)
		{
			MusicPlayer.code.PlayMusic(music, true, 1f);
		}

		// Probes are switched off here and switched back on half a second later by ResetProbe.
		if (reflectionProbes.Length != 0)
		{
			foreach (ReflectionProbe rp in reflectionProbes)
			{
				if (rp)
				{
					rp.gameObject.SetActive(false);
				}
			}
			Invoke("ResetProbe", .5f);
		}
	}

	void ResetProbe()
	{
		foreach (ReflectionProbe rp in reflectionProbes)
		{
			if (rp)
			{
				rp.gameObject.SetActive(true);
			}
		}
	}


	public void Initiate ()
	{
		Refresh();

		curStep = 0;
		nextActionStepCD = 0;
		curGirl = Global.code.uiAgent.selectedGirl;

		string girlPrefabName = "";
		switch (dressCode)
		{
			// Each case picks a random outfit name, so the array for the chosen dress code must be
			// non-empty.
			case DressCode.casual: girlPrefabName = curGirl.casualClothes[Random.Range(0, curGirl.casualClothes.Length)]; break;
			case DressCode.dating: girlPrefabName = curGirl.datingClothes[Random.Range(0, curGirl.datingClothes.Length)]; break;
			case DressCode.swimming: girlPrefabName = curGirl.swimmingSuits[Random.Range(0, curGirl.swimmingSuits.Length)]; break;
			case DressCode.sport: girlPrefabName = curGirl.sportClothes[Random.Range(0, curGirl.sportClothes.Length)]; break;
		}
        Global.code.uiGenaricPlot.girlPrefab = Resources.Load<Transform>("Girl Prefabs/" + girlPrefabName);


        // CS checks pause itself, so while paused the repeat keeps firing but timer does not
        // advance.
        InvokeRepeating("CS", 0f, 1f);

     }


	void CS ()
	{

		if(Global.code.uiGenaricPlot.pause)
		{
			return;
		}

		timer++;
		// Progress is steps started over total actions; with 2 of 4 started it shows 0.5. It is
		// set before curStep advances, so each tick shows the fraction from before that tick's
		// step.
		Global.code.uiGenaricPlot.progressBar.fillAmount = (curStep*1f) / actions.Length * 1f;

		// Because nextActionStepCD starts at 0, the first tick starts the first action at once;
		// after that the gap is 5 or 6 ticks, since the integer Random.Range excludes 7.
		if(timer >= nextActionStepCD)
		{
			timer = 0;

			nextActionStepCD = Random.Range(5, 7);
			if(curStep < actions.Length)
			{
				curAction = actions[curStep].GetComponent<DatingAction>();
				Global.code.blackoutEffect.Rewind("blackout effect");
				Global.code.blackoutEffect.Play("blackout effect");
				// Cancelling first leaves only one pending DoDatingAction, so the interaction
				// switches 0.8 s after the blackout starts.
				CancelInvoke("DoDatingAction");
				Invoke("DoDatingAction",0.8f);
				curStep++;
			}
			else {

				//End Date
				EndDate();
			}
			
		}
	}

	void EndDate ()
	{
		// Stopping CS ends the loop; the "+30" shown matches the AddAffection amount below.
		CancelInvoke("CS");
		//show ui
		Global.code.uiGenaricPlot.endDatePanel.SetActive(true);

		Global.code.uiGenaricPlot.txtAffectionAdd.text = "+30";
		Global.code.uiGenaricPlot.txtCost.text = "$" + Global.code.uiGenaricPlot.curplot.cost;
		
		Global.code.uiAgent.affectionDisplay.AddAffection(30);

	}

	void DoDatingAction ()
	{
		//Activate interaction
		Interaction curInteraction = curAction.linkToInteractions[Random.Range(0, curAction.linkToInteractions.Length)];

		

		Initeract(curInteraction);
	}

	public void Initeract (Interaction interaction)
	{
		curInteraction = interaction;

		// Every interaction is deactivated first, so only the chosen one stays active.
		foreach (Interaction i in interactions)
		{
			i.gameObject.SetActive(false);
		}

		curInteraction.gameObject.SetActive(true);

		
		curInteraction.Interact(true, -1, curGirl);



		// Replies from the action take precedence. The interaction's own replies are used only
		// when the action has none, and nothing is shown if both are empty.
		if (curAction.positiveReplies.Length != 0)
		{
			Global.code.uiGenaricPlot.ShowDialogBubble(curAction.positiveReplies[Random.Range(0, curAction.positiveReplies.Length)].reply[Global.code.uiSettings.language]);
		}
		else if (interaction.positiveReplies.Length != 0)
		{
			Global.code.uiGenaricPlot.ShowDialogBubble(interaction.positiveReplies[Random.Range(0, interaction.positiveReplies.Length)].reply[Global.code.uiSettings.language]);
		}
	}


}
