// Stand-in for Unity's Social API (UnityEngine.dll, UnityEngine.SocialPlatforms). The default platform
// is local: sign-in gives the user named by Settings.UserId/UserName (or is refused when
// Settings.SignInRefused); achievements, scores and the UIs are only logged.
using System;
using UnityEngine.Host;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string id { get; }
        string userName { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void Authenticate(ILocalUser user, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    internal class LocalUser : ILocalUser
    {
        readonly ISocialPlatform m_platform;
        internal LocalUser(ISocialPlatform platform) { m_platform = platform; }
        public bool authenticated { get; internal set; }
        public string id { get; internal set; } = "";
        public string userName { get; internal set; } = "";
        public void Authenticate(Action<bool> callback) { m_platform.Authenticate(this, callback); }
    }

    internal class LocalPlatform : ISocialPlatform
    {
        readonly LocalUser m_user;
        internal LocalPlatform() { m_user = new LocalUser(this); }
        public ILocalUser localUser { get { return m_user; } }

        public void Authenticate(ILocalUser user, Action<bool> callback)
        {
            bool ok = !Settings.SignInRefused;
            if (ok)
            {
                m_user.id = Settings.UserId;
                m_user.userName = Settings.UserName;
            }
            m_user.authenticated = ok;
            Debug.Log("[social] sign-in " + (ok ? m_user.id : "refused"));
            if (callback != null) callback(ok);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("[social] achievement " + achievementID + " " + progress);
            if (callback != null) callback(m_user.authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("[social] score " + score + " " + board);
            if (callback != null) callback(m_user.authenticated);
        }

        public void ShowAchievementsUI() { Debug.Log("[social] achievements UI"); }
        public void ShowLeaderboardUI() { Debug.Log("[social] leaderboard UI"); }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform s_active;

        public static ISocialPlatform Active
        {
            get { return s_active ?? (s_active = new LocalPlatform()); }
            set { s_active = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}
