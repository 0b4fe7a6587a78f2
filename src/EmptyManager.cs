/*
 * Runs the hand-off from a finished play session back to the menu scene, on an object that
 * survives the scene change. Start starts a SceneBlend fade, and when it ends DataBaseUpdate picks
 * a chain of server calls: a new best goes score, rank, then play time; any other cleared run
 * sends play time only; a run that was not cleared skips the server. Each step sets the next one
 * as DBManager.Instance.WaitCallBackFnc, so the steps run one after another and only the last one
 * loads the menu. Once the menu scene is loaded, a second fade ends with the object destroying
 * itself.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class EmptyManager : MonoBehaviour
{
    /// <summary>
    /// Static flag read by DataBaseUpdate: true sends the run's results to the server before the
    /// menu, false goes straight to the menu.
    /// </summary>
    public static bool bClearFinish;

    private void Start()
    {
        // Keeps this object alive through the load of 10_Menu so OnLevelWasLoaded can finish the
        // transition there.
        DontDestroyOnLoad(gameObject);
        // Frees memory left by the previous scene before the server calls start.
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
        SceneBlend.Instance.FadeOut();
        // SceneBlend is a shared instance, so each later assignment of FinishCallBack in this
        // class replaces this one.
        SceneBlend.Instance.FinishCallBack = StartFadeOutFInish;
    }

    private void StartFadeOutFInish()
    {
        DataBaseUpdate();
    }

    private void ViewAd()
    {
        if (null != GoogleAdsManager.Instance)
        {
            GoogleAdsManager.Instance.ShowInterstitial();
        }
    }

    private void DataBaseUpdate()
    {
        if (bClearFinish)
        {
            // Only a new best, PassStep above the stored Score, updates score, rank and
            // achievements; play time is sent in both branches, here directly, there at the end of
            // the rank step.
            if (PlayInfo.PassStep > UserInfo.Score)
            {
                ScoreUpdateConnet();
                LevelAchievement();
            }
            else
            {
                PlayTimeUpDataConnect();
            }
            // The leaderboard update runs right after the first request is sent, not from a DB
            // callback, and only when the local social user is signed in.
            if (Social.localUser.authenticated)
            {
                GooglePlay.Instance.UpdateLeaderBoard();
            }
        }
        else
        {
            LoadMenuScene();
        }
    }

    private void LevelAchievement()
    {
        // Both values turn a step count into a level of ten steps each, counting from 1: PassStep
        // 25 gives 3 and Score 8 gives 1. Each check below pairs a bound on the new level with a
        // bound on the old one, so with these values the first three level achievements are
        // requested and no others.
        int passLevel = PlayInfo.PassStep / 10 + 1;
        int beforeLevel = UserInfo.Score / 10 + 1;

        if (passLevel > 0 && beforeLevel == 1)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_1");
        }
        if (passLevel > 1 && beforeLevel < 2)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_2");
        }
        if (passLevel > 2 && beforeLevel < 4)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_3");
        }
        if (passLevel > 3 && beforeLevel < 5)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_4");
        }
        if (passLevel > 4 && beforeLevel < 6)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_5");
        }
        if (passLevel > 5 && beforeLevel < 7)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_6");
        }
        if (passLevel > 6 && beforeLevel < 8)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_7");
        }
        if (passLevel > 7 && beforeLevel < 9)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_8");
        }
        if (passLevel > 8 && beforeLevel < 10)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_9");
        }
        if (passLevel > 9 && beforeLevel < 11)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_10");
        }
        if (passLevel > 19 && beforeLevel < 30)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_20");
        }
        if (passLevel > 29 && beforeLevel < 40)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_30");
        }
        if (passLevel > 39 && beforeLevel < 50)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_40");
        }
        if (passLevel > 49 && beforeLevel < 60)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_50");
        }
        if (passLevel > 59 && beforeLevel < 70)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_60");
        }
        if (passLevel > 69 && beforeLevel < 80)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_70");
        }
        if (passLevel > 79 && beforeLevel < 90)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_80");
        }
        if (passLevel > 89 && beforeLevel < 100)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_90");
        }
        if (passLevel > 99 && beforeLevel < 200)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_100");
        }
        if (passLevel > 199 && beforeLevel < 300)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_200");
        }
        if (passLevel > 299 && beforeLevel < 400)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_300");
        }
        if (passLevel > 399 && beforeLevel < 500)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_400");
        }
        if (passLevel > 499 && beforeLevel < 600)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_500");
        }
        if (passLevel > 599 && beforeLevel < 700)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_600");
        }
        if (passLevel > 699 && beforeLevel < 800)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_700");
        }
        if (passLevel > 799 && beforeLevel < 900)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_800");
        }
        if (passLevel > 899 && beforeLevel < 1000)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_900");
        }
        // No bound on the previous level here, so every call with passLevel 1000 or more requests
        // this achievement.
        if (passLevel > 999)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_LEVEL_1000");
        }
    }

    // 점수갱신
    private void ScoreUpdateConnet()
    {
        // The request is sent first and the callback set after it; DBManager holds one
        // WaitCallBackFnc, so each step of the chain overwrites the previous one.
        DBManager.Instance.UpdateScore(UserInfo.socialD, PlayInfo.PassStep);
        DBManager.Instance.WaitCallBackFnc = ScoreUpdateCallBack;
    }

    private void ScoreUpdateCallBack(bool bSuccess, string strValue)
    {
        if (bSuccess)
        {
            // The local best changes only after the server accepts it, then the chain moves on to
            // the rank request.
            UserInfo.Score = PlayInfo.PassStep;
            RankUpDataConnect();
        }
        else
        {
            // Failure handling shared by every step here: with no network an error UI is created
            // with this step as its retry action; otherwise the same request is sent again at
            // once.
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(ScoreUpdateConnet);
            }
            else
            {
                ScoreUpdateConnet();
            }
        }
    }

    // 랭킹
    private void RankUpDataConnect()
    {
        DBManager.Instance.CheckOverallRanking(UserInfo.socialD);
        DBManager.Instance.WaitCallBackFnc = RankUpDataCallBack;
    }

    private void RankUpDataCallBack(bool bSuccess, string strValue)
    {
        if (bSuccess)
        {
            // strValue must hold an integer rank, since int.Parse throws on anything else; rank 1
            // also requests the first-place achievement.
            UserInfo.myTotalRank = int.Parse(strValue);
            if (UserInfo.myTotalRank == 1)
            {
                GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_RANK_FIRST");
            }
            PlayTimeUpDataConnect();
        }
        else
        {
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(RankUpDataConnect);
            }
            else
            {
                RankUpDataConnect();
            }
        }
    }

    // 플레이타임
    private void PlayTimeUpDataConnect()
    {
        // Sends whole seconds since PlayInfo.startTime, truncated: start 10.0 and now 70.6 give
        // 60.
        DBManager.Instance.UpdatePlayTime(UserInfo.socialD, Mathf.FloorToInt(Time.time - PlayInfo.startTime));
        DBManager.Instance.WaitCallBackFnc = PlayTimeUpDataCallBack;
    }

    private void PlayTimeUpDataCallBack(bool bSuccess, string strValue)
    {
        if (bSuccess)
        {
            // Elapsed time is computed again at callback time, so the local total can be one more
            // than the sent value if a second boundary passes while waiting.
            UserInfo.playTime += Mathf.FloorToInt(Time.time - PlayInfo.startTime);
            LoadMenuScene();
        }
        else
        {
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(PlayTimeUpDataConnect);
            }
            else
            {
                PlayTimeUpDataConnect();
            }
        }
    }

    private void LoadMenuScene()
    {
        // Interstitial ad only for users without the no-ads flag; the fade starts either way.
        if (UserInfo.bNoAds)
        {

        }
        else
        {
            ViewAd();
        }
        SceneBlend.Instance.FadeIn();
        // The menu scene loads only after this fade finishes.
        SceneBlend.Instance.FinishCallBack = EndFadeInFinish;
    }

    private void EndFadeInFinish()
    {
        Application.LoadLevel("10_Menu");
    }

    /// <summary>
    /// Unity calls this on each scene load while the object lives; only the menu scene is handled.
    /// </summary>
    public void OnLevelWasLoaded(int level)
    {
        if (Application.loadedLevelName == "10_Menu")
        {
            // The flag is cleared before the request, so the first-play achievement is requested
            // once each time the flag is set.
            if (UserInfo.m_firstPlay)
            {
                UserInfo.m_firstPlay = false;
                GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_FIRST_PLAY");
            }
            SceneBlend.Instance.FadeOut();
            SceneBlend.Instance.FinishCallBack = FadeFinish;
            MenuMgr.Instance.PushInitFinish();
        }
    }

    private void FadeFinish()
    {
        SceneBlend.Instance.Disable();
        // Removes the object kept by DontDestroyOnLoad once the last fade finishes.
        Destroy(gameObject);
    }
}
