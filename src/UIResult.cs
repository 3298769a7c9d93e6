/*
 * Shows the end-of-mission result screen. Win pays the mission reward, the scene earnings and a
 * difficulty bonus, raises the mission level and star totals in Global, sets the star icon and
 * then calls VictoryScene. Defeat shows the defeat group and plays the death effect. VictoryScene
 * hides the combat scene and the player, spawns the result scene, and poses a clone of each combat
 * agent at a locator with her weapon and a random animator controller. ButtonLeave loads the World
 * scene and reopens the campaign.
 */
using UnityEngine;
using UnityEngine.UI;
using Ballistics;

using System.Collections.Generic;

public class UIResult:MonoBehaviour{

	public ResultScene resultScene;

	public GameObject winGroup;

	public GameObject defeatGroup;

	public Text kills;

	public Text deathes;

	public Text money;

	public Text txtbonus;

	public Text txtDifficultyBonus;

	public GameObject btnLeave;

	bool win;

	/// <summary>
	/// There is one pool per weapon type, and VictoryScene draws the posed agents' animator
	/// controllers from these pools.
	/// </summary>
	public List<RuntimeAnimatorController> controllerPistols=new List<RuntimeAnimatorController>();

	public List<RuntimeAnimatorController> controllerSmgs = new List<RuntimeAnimatorController>();

	public List<RuntimeAnimatorController> controllerRifles = new List<RuntimeAnimatorController>();

	public List<RuntimeAnimatorController> controllerMachineguns = new List<RuntimeAnimatorController>();

	public List<RuntimeAnimatorController> controllerSnipers = new List<RuntimeAnimatorController>();

	public List<RuntimeAnimatorController> controllerShotguns = new List<RuntimeAnimatorController>();

	public RawImage stars;

	public CompanionResultIcon[] companionResultIcons;

	public Animation deathEffect;

    /// <summary>
    /// Returns a new list holding only the non-null controllers. VictoryScene can then remove the
    /// ones it picks without touching the inspector lists, and a pick is never a null entry.
    /// </summary>
    List<RuntimeAnimatorController> GetControllers(List<RuntimeAnimatorController> controllers)
    {
		List<RuntimeAnimatorController> animatorControllers = new List<RuntimeAnimatorController>();
		foreach (RuntimeAnimatorController controller in controllers)
		{
			if (controller)
            {
				animatorControllers.Add(controller);
			}
		}
		return animatorControllers;
    }

	public void VictoryScene(){
		Scene.code.gameObject.SetActive(false);

        PlayerControl.code.transform.parent.gameObject.SetActive(false);

		Global.code.uiCombat.combatGUIGroup.SetActive(false);

		RM.code.PlayOneShot(RM.code.sndVictory);

		Global.code.mainPanelManager.PanelAnim(5);

		if(Global.code.curScene){
			Destroy(Global.code.curScene.gameObject);
		}
		// The result scene is recorded as curScene, so a later VictoryScene or UIAgentMenu.Open
		// destroys it.
		resultScene = Utility.Instantiate(Resources.Load<Transform>("PlotScenes/Result Scene")).GetComponent<ResultScene>();

		Global.code.curScene = resultScene.gameObject;
		resultScene.transform.position = new Vector3(0f,500f,0f);

        // Every icon is hidden first, and only the slots for agents actually present are shown
        // again below.
        foreach (CompanionResultIcon h in companionResultIcons)
        {
			h.gameObject.SetActive(false);
        }
		//控制器集合
		List<RuntimeAnimatorController> controllersPistols = GetControllers(controllerPistols);
		List<RuntimeAnimatorController> controllersSmgs = GetControllers(controllerSmgs);
		List<RuntimeAnimatorController> controllersRifles = GetControllers(controllerRifles);
		List<RuntimeAnimatorController> controllersMachineguns = GetControllers(controllerMachineguns);
		List<RuntimeAnimatorController> controllersShotguns = GetControllers(controllerShotguns);
		List<RuntimeAnimatorController> controllersSnipers = GetControllers(controllerSnipers);

		// index counts only non-null agents. With agents [A, null, B], A gets slot 0 and B gets
		// slot 1, for both the icon and the locator.
		int index = 0;

        foreach (Transform girl in Global.code.combatagents.items )
        {
            if (girl)
            {

				companionResultIcons[index].gameObject.SetActive(true);

				companionResultIcons[index].Initiate(girl.GetComponent<Girl>());

				// The second argument grows by 0.8 per slot (1, then 1.8, then 2.6), so the
				// affection gains play one after another.
				companionResultIcons[index].affectionDisplay.DelayedAddAffection(12,index*0.8f+1f);

				// The pose is a fresh prefab loaded from Girl Prefabs by the agent's object name,
				// not the agent object itself.
				Transform girlTransform = Instantiate(Resources.Load<Transform>("Girl Prefabs/" + girl.name));
				girlTransform.SetParent(resultScene.locators[index]);
				girlTransform.localPosition = Vector3.zero;
				girlTransform.localEulerAngles = Vector3.zero;
				girlTransform.GetComponent<RealisticEyeMovements.LookTargetController>().lookAtPlayerRatio = 1f;
				girlTransform.GetComponent<RealisticEyeMovements.LookTargetController>().stareBackFactor = 1f;
				girlTransform.GetComponent<RealisticEyeMovements.LookTargetController>().SetTarget(resultScene.curCamera.transform);
				girlTransform.GetComponent<RealisticEyeMovements.EyeAndHeadAnimator>().headChangeToNewTargetSpeed = 5f;
				girlTransform.GetComponent<RealisticEyeMovements.EyeAndHeadAnimator>().headTrackTargetSpeed = 5f;
				// NavMeshAgent and Character are turned off so they do not drive the clone away
				// from its locator.
				girlTransform.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
				girlTransform.GetComponent<Character>().enabled = false;

				RuntimeAnimatorController animatorController = null;

				// A rifle takes precedence, and a pistol is posed only when there is no rifle.
				if (girl.GetComponent<Girl>().rifle)
                {
					Transform rifle = Instantiate(girl.GetComponent<Girl>().rifle);
					// The weapon is made kinematic so physics does not pull it out of the grip.
					rifle.GetComponent<Rigidbody>().isKinematic = true;
					rifle.SetParent(girlTransform.GetComponent<Character>().rGrip);
					rifle.localPosition = Vector3.zero;
					rifle.localEulerAngles = Vector3.zero;
					rifle.localScale = Vector3.one;
					// The pool is chosen by the weapon's item type. Removing the pick means two
					// agents with the same type get different controllers while the pool lasts. A
					// type not listed here leaves the Animator's controller unchanged.
					switch (rifle.GetComponent<Item>().itemType)
					{

						case ItemType.smg:
							animatorController = controllersSmgs[Random.Range(0, controllersSmgs.Count)];
							girlTransform.GetComponent<Animator>().runtimeAnimatorController = animatorController;
							controllersSmgs.Remove(animatorController);
							break;
						case ItemType.rifle:
							animatorController = controllersRifles[Random.Range(0, controllersRifles.Count)];
							girlTransform.GetComponent<Animator>().runtimeAnimatorController = animatorController;
							controllersRifles.Remove(animatorController);
							break;
						case ItemType.machinegun:
							animatorController = controllersMachineguns[Random.Range(0, controllersMachineguns.Count)];
							girlTransform.GetComponent<Animator>().runtimeAnimatorController = animatorController;
							controllersMachineguns.Remove(animatorController);
							break;
						case ItemType.sniper:
							animatorController = controllersSnipers[Random.Range(0, controllersSnipers.Count)];
							girlTransform.GetComponent<Animator>().runtimeAnimatorController = animatorController;
							controllersSnipers.Remove(animatorController);
							break;
						case ItemType.shotgun:
							animatorController = controllersShotguns[Random.Range(0, controllersShotguns.Count)];
							girlTransform.GetComponent<Animator>().runtimeAnimatorController = animatorController;
							controllersShotguns.Remove(animatorController);
							break;
					}
				}
				else if (girl.GetComponent<Girl>().pistol)
                {
					Transform pistol = Instantiate(girl.GetComponent<Girl>().pistol);
					pistol.GetComponent<Rigidbody>().isKinematic = true;
					pistol.SetParent(girlTransform.GetComponent<Character>().rGrip);
					pistol.localPosition = Vector3.zero;
					pistol.localEulerAngles = Vector3.zero;
					pistol.localScale = Vector3.one;
					animatorController = controllersPistols[Random.Range(0, controllersPistols.Count)];
					girlTransform.GetComponent<Animator>().runtimeAnimatorController = animatorController;
					controllersPistols.Remove(animatorController);
				}
				++index;
			}
		}
		
	}

	public void Win()
    {
		Global.code.freecamera.SetActive(false);
		Global.code.uiCombat.combatGUIGroup.SetActive(false);
		defeatGroup.SetActive(false);
		winGroup.SetActive(true);
		RefreshInfo();

		//get money
		int reward = Global.code.curmission.GetReward();

		// Difficulty 1 adds nothing, 2 adds 20% of the reward and 3 adds 50%, truncated to int. A
		// reward of 1000 at difficulty 3 gives 500, and a reward of 7 at difficulty 2 gives 1. Any
		// other difficulty keeps 0.
		int difficultyBonus = 0;

		switch (Global.code.uiCampaign.selectedDifficulty)
		{
			case 1:
				break;
			case 2:
				difficultyBonus = (int)(reward * 0.2f);
				break;
			case 3:
				difficultyBonus = (int)(reward * 0.5f);
				break;
		}

		// All three parts are paid in one call, and the texts below show each part separately.
		Global.code.AddMoney(reward + Scene.code.moneyEarned + difficultyBonus);

		money.text = "$"+reward.ToString();

		txtbonus.text = "$" + Scene.code.moneyEarned.ToString();

		txtDifficultyBonus.text = "$"+difficultyBonus.ToString();

		//unlock new mission and update star rate
		//progression of location

		//increase the level
		if (Global.code.curmission.stars <=0)
        {
			// A mission with no stars yet is being cleared for the first time, so the mission
			// level rises only on that clear.
			++Global.code.curMissionLevel;
		}
		//increase the star level
		if (Global.code.curmission.stars < Global.code.uiCampaign.selectedDifficulty)
		{
			// Stars only rise. A 1-star mission won on difficulty 3 adds 2 to allstars and becomes
			// 3 stars. Replaying at or below the stored stars changes neither value.
			int deltaStar = Global.code.uiCampaign.selectedDifficulty - Global.code.curmission.stars;
			if(deltaStar > 0)
            {
				Global.code.allstars += deltaStar;
			}
			Global.code.curmission.stars = Global.code.uiCampaign.selectedDifficulty;
		}

        // The icon shows the difficulty just won.
        switch (Global.code.uiCampaign.selectedDifficulty)
        {
            case 1:
				stars.texture = RM.code.iconStar1;
				break;
            case 2:
                stars.texture = RM.code.iconStar2;
                break;
            case 3:
                stars.texture = RM.code.iconStar3;
                break;
        }

		Global.code.mainPanelManager.PanelAnim(5);
		VictoryScene();
		
	}

	/// <summary>
	/// Defeat pays nothing and skips the result scene. The death effect stays active until
	/// ButtonLeave hides it.
	/// </summary>
	public void Defeat()
    {
		RM.code.PlayOneShot(RM.code.sndDefeat);
		defeatGroup.SetActive(true);
		winGroup.SetActive(false);
		Global.code.uiCombat.combatGUIGroup.SetActive(false);
		RefreshInfo();
		Global.code.mainPanelManager.PanelAnim(5);
		money.text = "0";
		deathEffect.gameObject.SetActive(true);
		deathEffect.Play("death effect");
	}

	void RefreshInfo(){
		
		kills.text = Scene.code.kills.ToString ();
		deathes.text = Scene.code.deathes.ToString ();
	}

    public void ButtonLeave()
    {
		deathEffect.gameObject.SetActive(false);
        Global.code.LoadScene("World");
        Global.code.uiCampaign.Open();
    }
}
