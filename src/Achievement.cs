/*
 * Inspector-set definition of one achievement: its type, icon, target count and the coins,
 * experience and items it rewards.
 */
using System.Collections.Generic;
using UnityEngine;

public class Achievement : MonoBehaviour
{
    public AchievementType SelfType;
    public Sprite Icon;
    public int MaxNum;    
    [Space(10)]
    public int RewardCoin;
    public int RewardExp;
    public List<Item> RewardItems = new List<Item>();
}
