/*
 * Reports achievement unlocks to Steam through Steamworks.NET and logs the results. Start records
 * the app ID and registers three callbacks. Update keeps asking for the user's current stats until
 * the request goes through, and UnlockAchievement sets an achievement by its enum name and stores
 * it. The callbacks act only on results whose game ID matches this app, and nothing is set up
 * while SteamMain.code reports Steam as not initialized.
 */
using UnityEngine;
using Steamworks;
using System;

internal class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute()
    {
    }
}


//-----------------------------------------------------------------------------
// Steam成就信息类
//-----------------------------------------------------------------------------
public class Achievement_t
{
    /// <summary>
    /// Its enum name is sent as the Steam API name, so each SteamAchievementKeys member must match
    /// an achievement name defined for the app.
    /// </summary>
    public SteamAchievementKeys m_eAchievementID;
    public bool m_bAchieved;
    public string name;
    public string des;
    /// <summary>
    /// Creates an instance of the Achievement_t object
    /// </summary>
    /// <param name="achievementID">Steam成就枚举值</param>
    public Achievement_t(SteamAchievementKeys achievementID)
    {
        m_eAchievementID = achievementID;
        m_bAchieved = false;
        name = "";
        des = "";
    }
}

// 成就上报到Steam平台
public class SteamStatsAndAchievements : MonoBehaviour
{
    public SteamAchiInfo AchiInfo;

    /// <summary>
    /// Built from the app ID in Start and compared with each callback's game ID, so results for
    /// other games are ignored.
    /// </summary>
    private CGameID m_GameID;               // Steam游戏ID

    /// <summary>
    /// Stays false until RequestCurrentStats succeeds, and Update retries every frame while it is
    /// false.
    /// </summary>
    private bool m_bRequestedStats;         // 是否已请求统计数据

    private float m_flGameFeetTraveled;
    private float m_ulTickCountGameStart;
    private double m_flGameDurationSeconds;
    private int m_nTotalGamesPlayed;
    private int m_nTotalNumWins;
    private int m_nTotalNumLosses;
    private float m_flTotalFeetTraveled;
    private float m_flMaxFeetTraveled;
    private float m_flAverageSpeed;

    /// <summary>
    /// These are held in fields so the registrations stay alive, and each is created once in Start.
    /// </summary>
    protected Callback<UserStatsReceived_t> m_UserStatsReceived;
    protected Callback<UserStatsStored_t> m_UserStatsStored;
    protected Callback<UserAchievementStored_t> m_UserAchievementStored;

    private void Start()
    {
        // Fetched before the Steam check, so AchiInfo is set even when Steam is not running.
        AchiInfo = GetComponent<SteamAchiInfo>();
        // Without Steam, no callbacks are registered and m_GameID keeps its default.
        if (!SteamMain.code.m_Initialized)
        {
            return;
        }

        //获取当前的游戏ID
        m_GameID = new CGameID(SteamUtils.GetAppID());
        Debug.Log("Game ID " + m_GameID);

        // 绑定数据回调函数
        m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
        m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
        m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);

        //是否请求的状态
        m_bRequestedStats = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!SteamMain.code.m_Initialized)
        {
            return;
        }

        // The result of the request arrives later through OnUserStatsReceived.
        if (!m_bRequestedStats)
        {
            // 判断Steam初始化情况
            if (SteamMain.code.m_Initialized == false)
            {
                m_bRequestedStats = true;
                return;
            }

            // 请求当前统计数据
            bool bSuccess = SteamUserStats.RequestCurrentStats();

            // This function should only return false if we weren't logged in, and we already checked that.
            // But handle it being false again just in case.
            m_bRequestedStats = bSuccess;
        }
    }

    // 解锁成就
    public void UnlockAchievement(SteamAchievementKeys _key)
    {
        try
        {
            // Achievement_t only carries the key here, and its name and description are not used.
            Achievement_t achievement = new Achievement_t(_key);
            achievement.m_bAchieved = true;

            // SetAchievement marks the achievement locally. StoreStats then uploads it, and the
            // outcome returns through OnUserStatsStored and OnAchievementStored.
            SteamUserStats.SetAchievement(achievement.m_eAchievementID.ToString());

            // 提交到Steam
            SteamUserStats.StoreStats();
        }
        catch (System.Exception e)
        {
            // Failures are logged and not rethrown, so callers never see an exception.
            Debug.Log(" 发送解锁成就失败: " + e.Message);
        }
    }

    #region 绑定游戏数据回调函数
    //-----------------------------------------------------------------------------
    // Purpose: Our stats data was received
    //-----------------------------------------------------------------------------
    private void OnUserStatsReceived(UserStatsReceived_t pCallback)
    {
        if (!SteamMain.code.m_Initialized)
        {
            return;
        }

        // CGameID converts to ulong for comparison with the callback's game ID.
        if ((ulong)m_GameID == pCallback.m_nGameID)
        {
            Debug.Log("APP GameID:" + m_GameID.ToString());
            // This only logs the outcome, and no stat values are read here.
            if (EResult.k_EResultOK == pCallback.m_eResult)
            {
                Debug.Log("Received stats and achievements from Steam\n");
            }
            else
            {
                Debug.Log("RequestStats - failed, " + pCallback.m_eResult);
            }
        }
    }

    void OnUserStatsStored(UserStatsStored_t pCallback)
    {
        // we may get callbacks for other games' stats arriving, ignore them
        if ((ulong)m_GameID == pCallback.m_nGameID)
        {
            if (EResult.k_EResultOK == pCallback.m_eResult)
            {
                Debug.Log("StoreStats - success");
            }
            else if (EResult.k_EResultInvalidParam == pCallback.m_eResult)
            {
                // One or more stats we set broke a constraint. They've been reverted,
                // and we should re-iterate the values now to keep in sync.
                Debug.Log("StoreStats - some failed to validate");
                // Fake up a callback here so that we re-load the values.
                UserStatsReceived_t callback = new UserStatsReceived_t();
                // The built callback carries an OK result and this app's ID, so it passes both
                // checks in OnUserStatsReceived.
                callback.m_eResult = EResult.k_EResultOK;
                callback.m_nGameID = (ulong)m_GameID;
                OnUserStatsReceived(callback);
            }
            else
            {
                Debug.Log("StoreStats - failed, " + pCallback.m_eResult);
            }
        }
    }

    //-----------------------------------------------------------------------------
    // Purpose: An achievement was stored
    //-----------------------------------------------------------------------------
    void OnAchievementStored(UserAchievementStored_t pCallback)
    {
        // 只处理本游戏的回调
        if ((ulong)m_GameID == pCallback.m_nGameID)
        {
            // A max progress of 0 marks a full unlock. Any other value is a progress notice with
            // current and max counts.
            if (0 == pCallback.m_nMaxProgress)
            {
                Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!");
            }
            else
            {
                Debug.Log("Achievement '" + pCallback.m_rgchAchievementName +
                    "' progress callback, (" + pCallback.m_nCurProgress + "," + pCallback.m_nMaxProgress + ")");
            }
        }
    }
    #endregion
}
