// Stand-in for the Steamworks.NET wrapper (namespace Steamworks): plays a running Steam client for
// one local user. Init succeeds, achievements are kept in memory, requests queue their result
// callbacks and SteamAPI.RunCallbacks delivers them to the registered Callback<T>s.
using System.Collections.Generic;

namespace Steamworks
{
    public enum EResult
    {
        k_EResultOK = 1,
        k_EResultInvalidParam = 8,
    }

    public struct AppId_t
    {
        internal uint m_AppId;

        internal AppId_t(uint appId)
        {
            m_AppId = appId;
        }
    }

    public struct CGameID
    {
        internal ulong m_GameID;

        public CGameID(AppId_t appId)
        {
            m_GameID = appId.m_AppId;
        }

        public static explicit operator ulong(CGameID id)
        {
            return id.m_GameID;
        }

        public override string ToString()
        {
            return m_GameID.ToString();
        }
    }

    public struct UserStatsReceived_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct UserStatsStored_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct UserAchievementStored_t
    {
        public ulong m_nGameID;
        public string m_rgchAchievementName;
        public uint m_nCurProgress;
        public uint m_nMaxProgress;
    }

    internal interface ICallbackTarget
    {
        void Deliver(object result);
    }

    public sealed class Callback<T> : ICallbackTarget
    {
        public delegate void DispatchDelegate(T param);

        readonly DispatchDelegate func;

        Callback(DispatchDelegate func)
        {
            this.func = func;
        }

        public static Callback<T> Create(DispatchDelegate func)
        {
            Callback<T> callback = new Callback<T>(func);
            SteamAPI.registered.Add(callback);
            return callback;
        }

        void ICallbackTarget.Deliver(object result)
        {
            if (result is T && func != null) func((T)result);
        }
    }

    public static class SteamAPI
    {
        internal const uint AppId = 480;
        internal static bool initialized;
        internal static readonly List<ICallbackTarget> registered = new List<ICallbackTarget>();
        internal static readonly List<object> queued = new List<object>();

        public static bool Init()
        {
            // Succeeds with no Steam client running, unlike Steamworks.NET, where Init returns
            // false when the client cannot be reached.
            initialized = true;
            return true;
        }

        // Delivers the results queued so far; results queued by a handler wait for the next call.
        public static void RunCallbacks()
        {
            if (queued.Count == 0) return;
            object[] results = queued.ToArray();
            queued.Clear();
            foreach (object result in results)
            {
                foreach (ICallbackTarget target in registered.ToArray()) target.Deliver(result);
            }
        }

        internal static ulong GameId
        {
            get { return (ulong)new CGameID(new AppId_t(AppId)); }
        }

        // Back to a fresh client: not initialized, no callbacks, no results, no achievements.
        internal static void Reset()
        {
            initialized = false;
            registered.Clear();
            queued.Clear();
            SteamUserStats.achievements.Clear();
            SteamUserStats.unstored.Clear();
        }
    }

    public static class SteamUtils
    {
        public static AppId_t GetAppID()
        {
            return new AppId_t(SteamAPI.AppId);
        }
    }

    public static class SteamUserStats
    {
        // Achievements the local user has (set by SetAchievement).
        internal static readonly HashSet<string> achievements = new HashSet<string>();
        // Set since the last StoreStats, in the order they were set.
        internal static readonly List<string> unstored = new List<string>();

        public static bool RequestCurrentStats()
        {
            if (!SteamAPI.initialized) return false;
            UserStatsReceived_t result = new UserStatsReceived_t();
            result.m_nGameID = SteamAPI.GameId;
            // Always reports success, where the real client can report a failure in this callback.
            result.m_eResult = EResult.k_EResultOK;
            SteamAPI.queued.Add(result);
            return true;
        }

        public static bool SetAchievement(string pchName)
        {
            // Any non-empty name is accepted, even before RequestCurrentStats has delivered its
            // result; the real call returns false for a name the app does not define or before
            // stats are received.
            if (!SteamAPI.initialized || string.IsNullOrEmpty(pchName)) return false;
            if (achievements.Add(pchName)) unstored.Add(pchName);
            return true;
        }

        public static bool StoreStats()
        {
            if (!SteamAPI.initialized) return false;
            UserStatsStored_t stored = new UserStatsStored_t();
            stored.m_nGameID = SteamAPI.GameId;
            stored.m_eResult = EResult.k_EResultOK;
            SteamAPI.queued.Add(stored);
            foreach (string name in unstored)
            {
                UserAchievementStored_t achieved = new UserAchievementStored_t();
                achieved.m_nGameID = SteamAPI.GameId;
                achieved.m_rgchAchievementName = name;
                SteamAPI.queued.Add(achieved);
            }
            unstored.Clear();
            return true;
        }
    }
}
