/*
 * Holds the achievements with their target counts, adds progress to them, and asks Steam to unlock
 * one when its count reaches the target. Awake reports duplicate keys, and the editor gizmo pass
 * keeps each entry's Name in step with its key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 单个成就的配置数据
/// </summary>
[Serializable]
public class SteamAchiData
{
    public string Name;
    public SteamAchievementKeys m_eAchievementKey; // Steam成就枚举对应的Key
    /// <summary>
    /// This is the target count. The unlock is requested when CurValue reaches or passes it.
    /// </summary>
    public int Value;
    [HideInInspector]
    public int CurValue;//当前已完成条数
}

/// <summary>
/// Steam相关成就信息
/// </summary>
public class SteamAchiInfo : MonoBehaviour
{
    /// <summary>
    /// Steam平台上的成就列表
    /// </summary>
    public List<SteamAchiData> AllAchievements = new List<SteamAchiData>();

    private void Awake()
    {
        // Used only to spot repeated keys, and dropped when Awake ends.
        Dictionary<string, int> achi = new Dictionary<string, int>();
        foreach(var _data in AllAchievements)
        {
            // Key重复了,阻断性BUG
            if (achi.ContainsKey(_data.m_eAchievementKey.ToString()))
            {
                Debug.LogError("  Steam 成就重复了,阻断性BUG！  " + _data.m_eAchievementKey.ToString());    
            }
            else
            {
                achi.Add(_data.m_eAchievementKey.ToString(), 1);
            }
        }
    }

    public void AddSteamAchiPrograss(SteamAchievementKeys _key, int _value = 1)
    {
        foreach (var achi in AllAchievements)
        {
            // Only the first entry with this key that is still below its target is advanced, and
            // finished entries are skipped. With Value 3 and the default step, the third call
            // reaches 3 and requests the unlock once.
            if (achi.m_eAchievementKey == _key && achi.CurValue < achi.Value)
            {
                achi.CurValue += _value;
                // The unlock request needs SteamMain.code to exist at the moment the target is
                // reached.
                if (achi.CurValue >= achi.Value && SteamMain.code)
                {
                    SteamMain.code.SteamAchievements.UnlockAchievement(achi.m_eAchievementKey);
                }
                break;
            }
        }
    }

    public void OnDrawGizmos()
    {
        foreach (var _achi in AllAchievements)
        {
            // Runs during editor gizmo drawing, so Name shows the key's enum name in the
            // inspector.
            _achi.Name = _achi.m_eAchievementKey.ToString();
        }
    }
}
