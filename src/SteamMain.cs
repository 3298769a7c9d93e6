/*
 * Starts Steam once, keeps itself across scene loads and runs Steam's callbacks every frame.
 * m_Initialized tells the other Steam scripts whether Steam is running; SteamAchievements is the
 * component that reports achievement unlocks.
 */
using UnityEngine;
using Steamworks;

public class SteamMain : MonoBehaviour
{
	public static SteamMain code;
	public bool m_Initialized;
	public SteamStatsAndAchievements SteamAchievements;

	public void Awake()
	{
		if (code)
		{
			Destroy(gameObject);
			return;
		}
		code = this;
		DontDestroyOnLoad(gameObject);
		m_Initialized = SteamAPI.Init();
		if (!m_Initialized)
		{
			Debug.LogError("SteamAPI.Init() failed.");
		}
	}

	public void Update()
	{
		if (m_Initialized)
		{
			SteamAPI.RunCallbacks();
		}
	}
}
