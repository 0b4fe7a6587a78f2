// Stand-in for the Google Play Games plugin's platform (GooglePlayGames.PlayGamesPlatform). Activate
// makes it Unity's Social.Active; sign-in goes to the engine stand-in's local user (the user the host's
// settings name, or a refusal) and is answered on a later frame, after the plugin's sign-in screen;
// achievements, scores and the two UIs go to the engine stand-in's local platform.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform s_instance;
        private ISocialPlatform m_local;
        private readonly PlayGamesUser m_user;

        private PlayGamesPlatform()
        {
            m_user = new PlayGamesUser(this);
        }

        public static PlayGamesPlatform Instance
        {
            get { return s_instance ?? (s_instance = new PlayGamesPlatform()); }
        }

        public static PlayGamesPlatform Activate()
        {
            if (Social.Active != Instance)
            {
                Instance.m_local = Social.Active;
                Social.Active = Instance;
            }
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return m_user; }
        }

        public void Authenticate(ILocalUser user, Action<bool> callback)
        {
            m_local.localUser.Authenticate(delegate (bool ok)
            {
                GameObject obj = new GameObject("PlayGamesSignIn");
                obj.AddComponent<PlayGamesAnswer>().m_answer = delegate { callback(ok); };
            });
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            m_local.ReportProgress(achievementID, progress, callback);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            m_local.ReportScore(score, board, callback);
        }

        public void ShowAchievementsUI()
        {
            m_local.ShowAchievementsUI();
        }

        public void ShowLeaderboardUI()
        {
            m_local.ShowLeaderboardUI();
        }

        // The signed-in player as the plugin shows it: the engine stand-in's local user.
        private class PlayGamesUser : ILocalUser
        {
            private readonly PlayGamesPlatform m_platform;

            public PlayGamesUser(PlayGamesPlatform platform)
            {
                m_platform = platform;
            }

            public bool authenticated { get { return m_platform.m_local.localUser.authenticated; } }
            public string id { get { return m_platform.m_local.localUser.id; } }
            public string userName { get { return m_platform.m_local.localUser.userName; } }

            public void Authenticate(Action<bool> callback)
            {
                m_platform.Authenticate(this, callback);
            }
        }
    }

    // Gives the sign-in answer on the next frame, then goes away.
    internal class PlayGamesAnswer : MonoBehaviour
    {
        internal Action m_answer;

        private void Update()
        {
            Destroy(gameObject);
            m_answer();
        }
    }
}
