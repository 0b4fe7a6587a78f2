/*
 * Runs one play scene through the START, PLAY, PAUSE and OVER states. Loading calls CharacterLoad
 * and then LoadFinish, and the fade-out callback switches to PLAY and starts the player and the
 * obstacles. PassStep counts the score and sets the play level every ten steps. GameOver spends a
 * life, or with none left it stores the run's gold on the server, captures the screen and shows
 * the game-over popup. Each server call registers a callback; on failure it retries at once while
 * online, or offers retry through an error prompt while offline.
 */
using UnityEngine;

/// <summary>
/// 플레이 씬 진행: 시작, 스텝 점수, 목숨과 게임오버, 이어하기, 일시정지, 재시작.
/// </summary>
public class GameManager : MonoBehaviour
{
    private static GameManager instance;
    public static GameManager Instance
    {
        get { return instance; }
    }

    //아이템 바 (시작 아이템, 사용 아이템)
    [SerializeField]
    private StartItemManager m_startItemMgr;
    [SerializeField]
    private UseItemManager m_useItemMgr;
    //레벨업 표시
    [SerializeField]
    private UILevelUpView m_levelUpView;
    //보스 등장시 카메라
    [SerializeField]
    private CameraMove m_cameraMove;

    /// <summary>
    /// The back-key popup stays inactive until FadeOutFinish moves the state to PLAY.
    /// </summary>
    private GAME_STATE m_state = GAME_STATE.START;
    public GAME_STATE GameState
    {
        get { return m_state; }
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    void Update()
    {
        //Android back key: 나가기 팝업
        if (Input.GetKeyDown(KeyCode.Escape) && (m_state == GAME_STATE.PLAY || m_state == GAME_STATE.PAUSE))
        {
            UIManager.Instance.m_PopupMgr.PopUpGameExit();
        }
    }

    #region 시작
    //씬 로드 직후 (LoadingMgr)
    public void CharacterLoad()
    {
        PlayerManager.Instance.CharacterLoadInit();
        PlayInfo.Init();
    }

    public void LoadFinish()
    {
        RunInit();

        BgmManager.Instance.Play(BGM.PLAY);

        SceneBlend.Instance.FadeOut();
        SceneBlend.Instance.FinishCallBack = FadeOutFinish;
    }

    //화면이 밝아지면 시작
    private void FadeOutFinish()
    {
        SceneBlend.Instance.Disable();

        // PLAY is set before the player and obstacles start, so input handled during their start
        // already sees a running game.
        m_state = GAME_STATE.PLAY;
        PlayerManager.Instance.ActStart();
        ObstacleManager.Instance.ActStart();
    }

    //한 판 초기화 (시작, 재시작)
    private void RunInit()
    {
        // Shared by the first start and ReStart. It resets managers and the UI but starts no
        // movement.
        ObstacleManager.Instance.Init();
        WorldItemMgr.Instance.Init();

        m_startItemMgr.Init();
        m_useItemMgr.Init();

        // Shows the values PlayInfo holds, so PlayInfo.Init has to run first, as it does in
        // CharacterLoad and ReStart.
        UIManager.Instance.SetScore(PlayInfo.PassStep);
        UIManager.Instance.SetLife(PlayInfo.UserLife);
        UIManager.Instance.GoldInit();
    }
    #endregion

    #region 진행
    //통과 라인 (PlayerManager)
    public void PassStep()
    {
        PlayInfo.PassStep++;
        UIManager.Instance.SetScore(PlayInfo.PassStep);

        ObstacleManager.Instance.PassOneStep();

        //10 스텝마다 레벨업
        if (PlayInfo.PassStep % 10 == 0)
        {
            // Step 10 gives level 2 and step 20 gives level 3, so level n covers steps 10(n-1)
            // through 10n-1.
            PlayInfo.playLevel = PlayInfo.PassStep / 10 + 1;
            m_levelUpView.ViewStart(PlayInfo.playLevel);
        }
    }

    //보스 등장 (BossControl.CmrMove)
    public void CmrMove()
    {
        m_cameraMove.BossMove();
    }
    #endregion

    #region 게임오버
    /// <summary>
    /// 목숨이 남아 있으면 하나 잃고 이어서, 없으면 게임 종료.
    /// </summary>
    public void GameOver()
    {
        // Once OVER is set, further calls are ignored until a paid continue or ReStart sets PLAY
        // again.
        if (m_state == GAME_STATE.OVER)
            return;

        PlayInfo.UserLife--;
        UIManager.Instance.SetLife(PlayInfo.UserLife);

        // A life count of 1 drops to 0 and still continues; only going below zero ends the run, so
        // n stored lives allow n continues.
        if (PlayInfo.UserLife >= 0)
        {
            PlayerManager.Instance.Coutinue();
            return;
        }

        //종료: 이번 판 골드 저장, 캡쳐, 게임오버 팝업
        m_state = GAME_STATE.OVER;
        UnityToAndroid.checkConnect = true;
        // The amount is kept in PlayInfo so that every retry sends the same gold. It is cleared
        // only after the server accepts it.
        PlayInfo.m_failUpdateGold = PlayInfo.PlayMoney;
        GoldUpdateConnect();
    }

    private void GoldUpdateConnect()
    {
        DBManager.Instance.updateMoney(UserInfo.socialD, PlayInfo.m_failUpdateGold);
        DBManager.Instance.WaitCallBackFnc = GoldUpdateCallBack;
    }

    private void GoldUpdateCallBack(bool bSuccess, string strValue)
    {
        if (bSuccess)
        {
            UserInfo.GoldUpdate(PlayInfo.m_failUpdateGold);
            PlayInfo.m_failUpdateGold = 0;

            // The capture starts only once the gold is saved. CaptureFinish then shows the
            // captured texture and the game-over popup.
            CaptureMgr.Instance.Capture(CaptureFinish);
        }
        else if (!UnityToAndroid.isNetworkConn)
        {
            // Offline, the error prompt gets this same method to retry with. An online failure
            // retries immediately in the branch below.
            UIConnectState.CreateError(GoldUpdateConnect);
        }
        else
        {
            GoldUpdateConnect();
        }
    }

    private void CaptureFinish()
    {
        UIManager.Instance.m_finishTexture.Enable();
        UIManager.Instance.m_PopupMgr.PopUpGameOver();
    }

    //이어하기 (PopupGameOver): 비용은 할때마다 두배
    public void ContinueNewStart()
    {
        ContinuePayConnect();
    }

    private void ContinuePayConnect()
    {
        // The continue cost is sent as a negative gold change.
        DBManager.Instance.updateMoney(UserInfo.socialD, -PlayInfo.m_continueGold);
        DBManager.Instance.WaitCallBackFnc = ContinuePayCallBack;
    }

    private void ContinuePayCallBack(bool bSuccess, string strValue)
    {
        if (bSuccess)
        {
            UserInfo.GoldUpdate(-PlayInfo.m_continueGold);
            PlayInfo.m_continueCount++;
            // The next cost is the current one times PlayDefine.ContinueMulty, truncated to int.
            // For example, with a multiplier of 1.5, a cost of 100 becomes 150 and then 225.
            PlayInfo.m_continueGold = (int)(PlayInfo.m_continueGold * PlayDefine.ContinueMulty);
            PlayInfo.ContinueInit();

            UIManager.Instance.SetLife(PlayInfo.UserLife);
            UIManager.Instance.GoldUpdate();
            UIManager.Instance.m_finishTexture.Disable();

            // Setting PLAY clears the OVER guard in GameOver, so later deaths spend lives again.
            m_state = GAME_STATE.PLAY;
            PlayerManager.Instance.Coutinue();
        }
        else if (!UnityToAndroid.isNetworkConn)
        {
            UIConnectState.CreateError(ContinuePayConnect);
        }
        else
        {
            ContinuePayConnect();
        }
    }
    #endregion

    #region 일시정지, 재시작 (PopupGameExit)
    public void GamePause()
    {
        // Time stops whatever the state. The state changes only from PLAY, so pausing while OVER
        // keeps OVER.
        if (m_state == GAME_STATE.PLAY)
            m_state = GAME_STATE.PAUSE;

        Time.timeScale = 0f;
    }

    public void GamePauseRestart()
    {
        if (m_state == GAME_STATE.PAUSE)
            m_state = GAME_STATE.PLAY;

        Time.timeScale = 1f;
    }

    /// <summary>
    /// Unlike the first start, there is no fade: the run resets and goes straight to PLAY.
    /// </summary>
    public void ReStart()
    {
        PlayInfo.Init();
        RunInit();
        //새 판은 날씨 없이 시작한다
        WeatherManager.Instance.Relese();
        WeatherManager.Instance.Finish();

        m_state = GAME_STATE.PLAY;
        PlayerManager.Instance.ReStart();
        ObstacleManager.Instance.ReStart();
    }
    #endregion
}
