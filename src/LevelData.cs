/*
 * Holds the settings for spawning a level: pools of enemy, civilian and friendly prefabs, their
 * counts, and the weapon pools.
 */
using UnityEngine;

public class LevelData : MonoBehaviour 
{
	public Transform[] possibleEnemies;
	public int enemyNumber;
	public Transform[] possibleWeapons;
	public int[] enemyNumbersSurvival;
	
	public Transform[] possibleCivilians;
	public int civilianNumber;
	
	public Transform[] possibleFriendlies;
	public int friendlyNumber;
	public Transform[] possibleFriendlyWeapons;
}
