/*
 * Serializable runtime record built from an Achievement prefab. It copies the prefab's static
 * fields and adds progress state, starting at count zero, state Doing and not received.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class AchievementData
{
    public Achievement Prefab;

    // Static Data
    public AchievementType SelfType;
    public Sprite Icon;
    public int MaxNum;
    public int RewardCoin;
    public int RewardExp;
    public List<Item> RewardItems = new List<Item>();

    // Dynamic Data
    public int curNum;
    public AchievementState curState;
    public bool isReceived = false;

    public AchievementData(Achievement _achi)
    {
        Prefab = _achi;

        SelfType = _achi.SelfType;
        Icon = _achi.Icon;
        MaxNum = _achi.MaxNum;
        RewardCoin = _achi.RewardCoin;
        RewardExp = _achi.RewardExp;
        // The list is shared by reference with the prefab, so changing its contents through either
        // one changes both.
        RewardItems = _achi.RewardItems;

        curNum = 0;
        curState = AchievementState.Doing;
        isReceived = false;
    }    
    
}
