/*
 * Holds a mission's settings, its text in each language and its reward. GetReward works out the
 * payout and writes it back into the reward field.
 */
using UnityEngine;

public class Mission : MonoBehaviour 
{
	
	public MissionType missionType; 

	public string mapname;

	
	[HideInInspector]
	public int level;
	
	public Texture2D icon;
	public string[] missionName;
	public string[] description;

	public int stars;
	public int unlockingStars;//stars required to unlock this level
	public int reward;
	public float rewardMultiplier;
	
	public int enemyGenerationDelay;
	public int visualRange = 50;
	
	public string rescueGirlName;
	[HideInInspector]
	public Girl rescueGirl;
	
	void Start () 
	{
	}
	
	public int GetEnemyStrength()
	{
	
		
		// Returns 0 whatever the mission's settings.
		return 0;
	}
	
	public int GetReward()
	{
		// A multiplier of zero or below is stored back as 1, so it counts as the base rate.
		if(rewardMultiplier<=0)
		{
			rewardMultiplier =1;
		}
		reward = (int) (1500*rewardMultiplier);
		if(stars>0)
		{
		// Example: a multiplier of 2 gives 3000, and a mission with at least one star then pays
		// half, 1500.
		reward = (int)(reward*0.5f);
		}
		return reward;
	}
}
