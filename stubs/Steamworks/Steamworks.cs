// Stand-in for Steamworks.NET: an in-memory Steam client (achievements, callbacks, ownership check that always says not owned).
using System.Collections.Generic;

namespace Steamworks
{
    public enum EResult
    {
        k_EResultNone = 0,
        k_EResultOK = 1,
        k_EResultInvalidParam = 8
    }

    public struct AppId_t
    {
        public uint m_AppId;

        public AppId_t(uint value)
        {
            m_AppId = value;
        }
    }

    public struct CSteamID
    {
        public ulong m_SteamID;

        public CSteamID(ulong id)
        {
            m_SteamID = id;
        }
    }

    public struct CGameID
    {
        public ulong m_GameID;

        // An app's game id is its app id in the low bits (type "app" is 0).
        public CGameID(AppId_t nAppID)
        {
            m_GameID = nAppID.m_AppId & 0xFFFFFFu;
        }

        public static explicit operator ulong(CGameID that)
        {
            return that.m_GameID;
        }
    }

    public struct UserStatsReceived_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
        public CSteamID m_steamIDUser;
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
    }

    /// <summary>
    /// Results are queued and handed to the registered callbacks by RunCallbacks, which
    /// SteamManager calls every frame.
    /// </summary>
    public static class SteamAPI
    {
        private static readonly List<object> _pending = new List<object>();
        internal static readonly List<System.Action<object>> handlers = new List<System.Action<object>>();

        public static bool Init()
        {
            _pending.Clear();
            handlers.Clear();
            // Always succeeds, and clears anything queued or registered; the real Init fails when
            // the Steam client is not running.
            return true;
        }

        public static void Shutdown()
        {
            Init();
        }

        public static void RunCallbacks()
        {
            object[] due = _pending.ToArray();
            _pending.Clear();
            foreach (object result in due)
                foreach (System.Action<object> handler in handlers.ToArray())
                    handler(result);
        }

        internal static void Post(object result)
        {
            _pending.Add(result);
        }
    }

    public class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        public static Callback<T> Create(DispatchDelegate func)
        {
            // The returned object holds nothing, so unlike Steamworks.NET the handler cannot be
            // unregistered and stays until Init or Shutdown clears the list.
            SteamAPI.handlers.Add(result => { if (result is T param) func(param); });
            return new Callback<T>();
        }
    }

    public static class SteamUtils
    {
        // Valve's example app id.
        public static AppId_t GetAppID()
        {
            return new AppId_t(480u);
        }
    }

    public static class SteamUser
    {
        public static CSteamID GetSteamID()
        {
            // A fixed id, where the real call returns the signed-in user's.
            return new CSteamID(76561197960265729UL);
        }
    }

    public static class SteamApps
    {
        /// <summary>
        /// Ownership check: the stand-in owns nothing.
        /// </summary>
        public static bool BIsSubscribedApp(AppId_t appID)
        {
            return false;
        }
    }

    public static class SteamFriends
    {
        public static string LastOverlayDialog { get; private set; }
        public static CSteamID LastOverlayUser { get; private set; }

        // Records the call; no overlay is shown.
        public static void ActivateGameOverlayToUser(string pchDialog, CSteamID steamID)
        {
            LastOverlayDialog = pchDialog;
            LastOverlayUser = steamID;
        }
    }

    /// <summary>
    /// Achievements live in memory for the whole process, like the user's stats on the server.
    /// Every achievement name is known; display attributes are empty.
    /// </summary>
    public static class SteamUserStats
    {
        private static readonly Dictionary<string, bool> _achieved = new Dictionary<string, bool>();
        private static readonly List<string> _unstored = new List<string>();

        private static ulong GameID
        {
            get { return (ulong)new CGameID(SteamUtils.GetAppID()); }
        }

        public static bool RequestCurrentStats()
        {
            SteamAPI.Post(new UserStatsReceived_t { m_nGameID = GameID, m_eResult = EResult.k_EResultOK, m_steamIDUser = SteamUser.GetSteamID() });
            return true;
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            _achieved.TryGetValue(pchName, out pbAchieved);
            return true;
        }

        public static string GetAchievementDisplayAttribute(string pchName, string pchKey)
        {
            return string.Empty;
        }

        public static bool SetAchievement(string pchName)
        {
            if (!_achieved.TryGetValue(pchName, out bool had) || !had)
                _unstored.Add(pchName);
            _achieved[pchName] = true;
            return true;
        }

        public static bool StoreStats()
        {
            foreach (string name in _unstored)
                SteamAPI.Post(new UserAchievementStored_t { m_nGameID = GameID, m_rgchAchievementName = name });
            _unstored.Clear();
            SteamAPI.Post(new UserStatsStored_t { m_nGameID = GameID, m_eResult = EResult.k_EResultOK });
            return true;
        }

        public static bool ResetAllStats(bool bAchievementsToo)
        {
            if (bAchievementsToo)
            {
                _achieved.Clear();
                _unstored.Clear();
            }
            return true;
        }
    }
}
