using UnityEngine;
using GooglePlayGames;

/// <summary>
/// 구글 플레이 게임 서비스: 로그인, 업적, 리더보드.
/// PlatformActivate 로 Social.Active 를 플레이 게임 플랫폼으로 바꾼 뒤 Social 로 호출한다.
/// </summary>
public class GooglePlay
{
    // 최고 점수 리더보드
    private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

    private static GooglePlay instance;
    public static GooglePlay Instance
    {
        get
        {
            if (null == instance)
            {
                instance = new GooglePlay();
            }
            return instance;
        }
    }

    public void PlatformActivate()
    {
        PlayGamesPlatform.Activate();
    }

    /// <summary>
    /// 로그인 결과는 LogInManager.AuthenticateFinish 로 받는다.
    /// </summary>
    public void Authenticate()
    {
        Social.localUser.Authenticate(LogInManager.Instance.AuthenticateFinish);
    }

    public void UpdateAchievement(string id)
    {
        Social.ReportProgress(id, 100.0, ReportFinish);
    }

    /// <summary>
    /// 최고 점수 등록. 서버 갱신 전에 불리므로 이번 기록과 저장된 점수 중 큰 값.
    /// </summary>
    public void UpdateLeaderBoard()
    {
        Social.ReportScore(Mathf.Max(PlayInfo.PassStep, UserInfo.Score), LEADERBOARD_ID, ReportFinish);
    }

    public void ShowAchievementsUI()
    {
        Social.ShowAchievementsUI();
    }

    public void ShowLeaderboardUI()
    {
        Social.ShowLeaderboardUI();
    }

    private void ReportFinish(bool success)
    {
        if (!success)
        {
            Debug.Log("GooglePlay report fail");
        }
    }
}
