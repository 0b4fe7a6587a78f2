/*
 * Runs the menu scene as a hub that the other menu scripts reach through Instance. On Start it
 * initialises the menu UI, the character view and the gold label, turns on connection checks and
 * plays the main BGM. It sends a push-entry reward through ComeInPushCall before event startup.
 * Character changes go to the database while the UI is locked, with a retry when the connection is
 * lost. It leaves for the load scene after a fade.
 */
using UnityEngine;

//메뉴 씬 스택 관리

public class MenuMgr : MonoBehaviour
{
    //static instance
    private static MenuMgr instance;

    //GUI Control
    public UI_Menu m_uiMenu;
    public MenuShopMgr m_shopMgr;

    //결제 매니저
    [SerializeField]
    private PaymentMgr m_paymentMgr;
    public PaymentMgr PaymentMgr { get { return m_paymentMgr; } }

    //이벤튼 이 아예 꺼진경우 제어
    [SerializeField]
    private ComeInPushCall m_pushCall;

    //이벤트 등 관리
    [SerializeField]
    private EventManager m_eventMgr;

    //이벤트 창이 보일때 안드로이드 리턴키 잠금
    public bool m_eventView = false;

    //인스턴스 컨트롤 
    public static MenuMgr Instance
    {
        get { return instance; }
    }

    //변경할 캐릭터 아이디
    private int m_changeID = 0;

    private bool m_isBuyCharacter = false;

    public bool IsBuyCharacter { set { m_isBuyCharacter = value; } }

    //공지사항 매니저
    public NoticeManager m_noticeMgr;

    void Awake()
    {
        // Instance is set here and cleared in OnDestroy, so it is null outside this object's
        // lifetime.
        instance = this;
    }

    void Start()
    {
        DataInitFinish();

        //연결 체크 시작
        UnityToAndroid.checkConnect = true;

        //메인 BGM 설정
        BgmManager.Instance.Play(BGM.MAIN);
    }

    //외부 푸시에서 진입한 경우 체크
    public void CheckComeInPushCall()
    {
        if (UserInfo.m_inPush)
        {
            // The flag is cleared before the reward is granted, so a push entry is handled once;
            // both branches end in PushInitFinish, either directly or after GiveFinish.
            UserInfo.m_inPush = false;
            m_pushCall.GivePushGold();
        }
        else
        {
            PushInitFinish();
        }
    }

    public void PushInitFinish() {
        m_eventMgr.EventAwake();
    }

    public void WaitBlock()
    {
        m_uiMenu.EnableLock();
    }

    public void ReleseBlock()
    {
        m_uiMenu.DisableLock();
    }

    private void OnDestroy()
    {
        instance = null;
    }

    void Update()
    {
        // While an event window is open, the Escape (Android back) key is ignored.
        if (false == m_eventView)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                //Android back key
                m_uiMenu.EscapeEvent();
            }
        }
    }

    /// <summary>
    /// 로그인 로딩이 끝나면 실행
    /// </summary>
    public void LogInFinish()
    {
		m_uiMenu.EnableLock();
    }

    //초기 데이터 로딩 끝
    private void DataInitFinish()
    {
        m_uiMenu.Init();
        m_uiMenu.LoginState();
        m_uiMenu.CharacterViewInit();

        m_shopMgr.GoldUIUpdate();
    }

    public void CharacterChange(int changeID) 
    {
        // The ID is kept in a field so that CharacterChangeConnect can resend it when the
        // connection error dialog triggers a retry.
        m_changeID = changeID;

        m_uiMenu.EnableLock();

        CharacterChangeConnect();
    }

    private void CharacterChangeConnect()
    {
        DBManager.Instance.updateCharacterChange(UserInfo.socialD, m_changeID);

        DBManager.Instance.WaitCallBackFnc = CharacterChangeCallBack;
    }

    //캐릭터 변경 콜백
    private void CharacterChangeCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_CHARACTER_CHANGE"); //구글업적

            m_uiMenu.ChangeCahracterSuccess();
            // The lock taken in CharacterChange is released on success and on server failure; on a
            // lost connection it stays on until the retry is answered.
            m_uiMenu.DisableLock();

            m_isBuyCharacter = false;
        }
        else if (!UnityToAndroid.isNetworkConn)
        {
            UIConnectState.CreateError(CharacterChangeConnect);
        }
        else
        {
            //캐릭터 변경에 실패 했습니다.
            UI_popupManager.Instance.OpenPopUP(UI_popupManager.POPUP.MESSAGE);
            UI_popupManager.Instance.AlertMassege("캐릭터 변경에 실패 했습니다.");
            m_uiMenu.DisableLock();
        }
    }

    //시작 준비 팝업
    public void StartReady()
    {
        UI_popupManager.Instance.OpenPopUP(UI_popupManager.POPUP.START_READY);
    }

    //씬 체인지
    public void GoLoadScene()
    {
        SceneBlend.Instance.FadeIn();
        // SceneBlend runs Load_LoadScene once the fade finishes; the UI is locked so no menu input
        // happens during the fade.
        SceneBlend.Instance.FinishCallBack = Load_LoadScene;

        m_uiMenu.EnableLock();

    }

    private void Load_LoadScene()
    {
        Application.LoadLevel("20_Load");
    }
	
	//구글 플레이
	public void ShowAchievementsUI() {
		GooglePlay.Instance.ShowAchievementsUI();
	}
	
	public void ShowLeaderboardUI() {
		GooglePlay.Instance.ShowLeaderboardUI();
	}
}
