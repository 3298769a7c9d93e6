/*
 * Fills a mission card on the campaign map: star rating, mission type label, reward or star
 * requirement, description, lock state and title. Clicking the card hands the mission to the
 * campaign screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MissionIcon : MonoBehaviour 
{
	public RawImage imageStars1;
	public RawImage icon;
	public GameObject circle;
	public GameObject locked;
	public Text txtname;
	public Text txtlevel;

	public Text txtDescription;
	public Text txtMissionType;
	public Text txtReward;
	public Text txtStarRequirement;
	
	public GameObject groupStarRequirement;
	public GameObject groupMoney;
	
	
	public Mission mission;
	public void Initiate(Mission _mission)
	{
		mission = _mission;
		icon.texture = mission.icon;
		if(imageStars1)
		{
		// Only 0 to 3 stars are handled. Any other value leaves the star image as it was.
		switch(mission.stars)
		{
			case 0:
			imageStars1.gameObject.SetActive(false);
				break;
			case 1:
			imageStars1.gameObject.SetActive(true);
			imageStars1.texture = RM.code.iconStar1;
				break;
			case 2:
			imageStars1.gameObject.SetActive(true);
			imageStars1.texture = RM.code.iconStar2;
				break;
			case 3:
			imageStars1.gameObject.SetActive(true);
			imageStars1.texture = RM.code.iconStar3;
				break;
		}
		}
		
		// Rescue missions show a star requirement in place of money. A mission type not listed
		// here leaves the previous label and groups unchanged.
		switch(mission.missionType)
		{
			case MissionType.eliminate:
				txtMissionType.text = "Assault";
				groupMoney.SetActive(true);
				groupStarRequirement.SetActive(false);
			break;
			case MissionType.survival:
				txtMissionType.text = "Protect";
				groupMoney.SetActive(true);
				groupStarRequirement.SetActive(false);
			break;
			case MissionType.rescue:
				txtMissionType.text = "Rescue";
				groupMoney.SetActive(false);
				groupStarRequirement.SetActive(true);
				txtStarRequirement.text = mission.unlockingStars.ToString();
			break;
		}
		
		
		txtDescription.text = mission.description[Global.code.uiSettings.language];
		txtReward.text = mission.GetReward().ToString();
		
		// Example: with curMissionLevel 3, a level 2 card is open without the circle, level 3 is
		// open with the circle, and level 4 is locked and cannot be pressed.
		if(Global.code.curMissionLevel>=mission.level)
		{
			locked.SetActive(false);
			GetComponent<Button>().interactable = true;
			if(Global.code.curMissionLevel==mission.level)
			{
				circle.SetActive(true);
			}
			else
			{
				circle.SetActive(false);
			}
		}
		else
		{
			GetComponent<Button>().interactable = false;
			locked.SetActive(true);
			circle.SetActive(false);
		}
		
		if(txtlevel)
			{
				txtlevel.text="Contract "+mission.level;
			}
		
		// A non-empty rescue name is looked up in Global.code.girls by name. The result is stored
		// on the mission itself, so later readers of mission.rescueGirl see it, and her name
		// replaces the mission title.
		if(mission.rescueGirlName!="")
		{
		gameObject.SetActive(true);
		mission.rescueGirl = Global.code.girls.GetItemWithName(mission.rescueGirlName).GetComponent<Girl>();
		txtname.text = mission.rescueGirl.characterName[Global.code.uiSettings.language];
		}
		else
		{
		if(txtname)
			txtname.text = mission.missionName[Global.code.uiSettings.language];
		}
		
	}
	
	public void Click()
	{
		Global.code.uiCampaign.SelectMission(mission);
	}
	
}
