/*
 * Mission objective that polls its goals once per second. Awake hides the follow-up objectives and
 * shows its own children. Start delays Initiate by 1 s, or 6 s if optional; Initiate adds a
 * progress line to the combat UI, can redirect a squad, and starts CS. CS completes the objective
 * when every listed squad is dead, the player is within 7 units if arrive is set, and every listed
 * object has been used. It fails the objective when a keepAlive target is tagged "D". Complete
 * activates nextObjectives, which chains objectives, and can set the scene's win flag.
 */
using UnityEngine.UI;
using UnityEngine;

public class Objective : MonoBehaviour
{
	public bool isWinningCondition = false;
	public bool completeOnStart = false;
	public bool optional = false;

	[Header("Target")]
	public bool arrive = false;
	public Squad[] eliminateSquads;
	public InteractableObject[] interactObjects;
	public Transform[] keepAlive;

	[Header("Conditions")]
	public int timelimit;


	[Header("Next")]
	public Transform[] nextObjectives;

	[Header("Ui")]
	public string[] description;
	[HideInInspector]
	public Transform objectiveTextPrefab;

	[Header("Extral")]
	public Squad targetSquad;
	public Transform moveto;

	void Awake()
	{
		if(nextObjectives.Length != 0)
		{
			foreach (Transform t in nextObjectives)
			{
				if (t) t.gameObject.SetActive(false);
			}
		}

		if (transform.childCount > 0)
		{
			foreach (Transform child in transform)
			{if (child) child.gameObject.SetActive(true);}
		}
	}

	void Start()
	{
		if(optional)
		{
			Invoke("Initiate", 2f + 4f);
		}
		else
		{
			Invoke("Initiate", 1f);
		}
		
	}

	void Initiate ()
	{
		if(description.Length > 0)
		{
			objectiveTextPrefab = Instantiate(Global.code.uiCombat.objectivePrefab);
			if (optional)
			{
				objectiveTextPrefab.SetParent(Global.code.uiCombat.optionalObjectiveGroup);
				// Detaching and reattaching optionalObjectiveGroup makes it the last child of
				// objectiveGroup, so optional lines stay listed after the required ones.
				Global.code.uiCombat.optionalObjectiveGroup.SetParent(null);
				Global.code.uiCombat.optionalObjectiveGroup.SetParent(Global.code.uiCombat.objectiveGroup);

			}
			else {
				objectiveTextPrefab.SetParent(Global.code.uiCombat.objectiveGroup);
				Global.code.uiCombat.optionalObjectiveGroup.SetParent(null);
				Global.code.uiCombat.optionalObjectiveGroup.SetParent(Global.code.uiCombat.objectiveGroup);
			}
			objectiveTextPrefab.localScale = Vector3.one;
			RefreshObjectiveText();
			Global.code.uiCombat.AddTitle(description[Global.code.uiSettings.language],"New Objective");
		}

		//Extral
		if(targetSquad && moveto)
		{
			// Only units the squad has already spawned are redirected; units Squad spawns after
			// this call keep their own goal.
			foreach(Transform t in targetSquad.generatedUnits.items)
			{
				t.GetComponent<Character>().strategicGoalTarget = moveto;
			}
		}
		



		InvokeRepeating("CS", 1f, 1f);

	}

	void RefreshObjectiveText ()
	{
		// Totals count every squad unit plus each listed object. A 4-unit squad with 3 dead, plus
		// 2 objects with 1 used, shows "(4/6)"; destroyed squad units count as dead.
		int finishedObjs = 0;
		int totalObjs = 0;


		if(eliminateSquads.Length != 0)
		{
			
			foreach(Squad sq in eliminateSquads)
			{
				totalObjs += sq.units.Length;
				finishedObjs += sq.GetDeadEnemiesCount();
			}
		}

		if (interactObjects.Length != 0)
		{
			totalObjs += interactObjects.Length;
			foreach (InteractableObject sq in interactObjects)
			{
				if (sq.interacted) finishedObjs++;
			}
		}




		// With nothing countable, only the description is shown.
		if (totalObjs != 0)
		{
			objectiveTextPrefab.GetChild(0).GetComponent<Text>().text = description[Global.code.uiSettings.language] + "(" + finishedObjs + "/" + totalObjs + ")";
		}
		else {
			objectiveTextPrefab.GetChild(0).GetComponent<Text>().text = description[Global.code.uiSettings.language];
		}




	}


	void CS ()
	{
		// completeOnStart finishes on the first tick, 1 s after Initiate, skipping every check.
		if (completeOnStart)
		{
			Complete();
			return;
		}

		if(objectiveTextPrefab)
		{
			RefreshObjectiveText();
		}
		

		// cancraft starts true and any unmet goal clears it, so an objective with no goals
		// completes on its first tick.
		bool cancraft = true;
		bool failed = false;

		if (eliminateSquads.Length != 0)
		{
			foreach(Squad sq in eliminateSquads)
			{
				if(sq)
				{
					if (!sq.AllDead()) cancraft = false;
					// Each tick reveals map icons once only one or two units are left alive.
					sq.GetComponent<Squad>().MarkLastEnemy();
				}
			}
		}

		if(arrive)
		{
			if (Vector3.Distance(transform.position, PlayerControl.code.transform.position) > 7) cancraft = false;
		}

		if (interactObjects.Length != 0)
		{
			foreach (InteractableObject inter in interactObjects)
			{
				if (inter)
				{
					if (!inter.interacted) cancraft = false;
				}
			}
		}

		// Any keepAlive entry blocks completion, so such an objective ends through CS only by
		// failing.
		if (keepAlive.Length != 0)
		{
			cancraft = false;
			foreach (Transform inter in keepAlive)
			{
				if (inter)
				{
					if (inter.tag == "D") failed = true;
				}
			}
		}

		

		// failed can only be set when keepAlive is non-empty, which also clears cancraft, so at
		// most one of these runs.
		if (cancraft) Complete();
		if (failed) Fail();
	}

	void Fail ()
	{
		CancelInvoke("CS");
		if (objectiveTextPrefab)
		{
			objectiveTextPrefab.GetChild(0).GetComponent<Text>().color = Color.red;
			objectiveTextPrefab.GetChild(0).GetComponent<Text>().text = description[Global.code.uiSettings.language] + "(Failed)";
		}
		gameObject.SetActive(false);
	}

	void Complete ()
	{
		CancelInvoke("CS");
		// When follow-ups exist, the completion title is skipped and each follow-up shows its own
		// title when it initiates.
		if (nextObjectives.Length != 0)
		{
			foreach(Transform t in nextObjectives)
			{
				if (t) t.gameObject.SetActive(true);
			}
		}
		else if (description.Length != 0) {
			Global.code.uiCombat.AddTitle(description[Global.code.uiSettings.language], "Objective Complete");
		}

		if (objectiveTextPrefab)
		{
			// The line turns grey to mark it done, and its text is left at the last count.
			objectiveTextPrefab.GetChild(0).GetComponent<Text>().color = Color.grey;
		

		}

		if(isWinningCondition)
		{
			Global.code.uiCombat.AddTitle("Mission Complete", "");
			Scene.code.canWin = true;
		}

		gameObject.SetActive(false);

	}
}
