/*
 * Runs the login sequence. After the tables load, it checks the server game version, authenticates
 * the player through the social platform, then loads player data through a fixed chain of server
 * requests before switching to the menu scene. Each step is a Connect method that issues a
 * DBManager request and stores its callback in DBManager's WaitCallBackFnc. The callback keeps any
 * reply data, advances the progress bar and calls the next Connect. The object persists across
 * scene loads, so it can finish the chain in the menu scene, then destroys itself.
 */
using UnityEngine;
using System.Collections;

public class LogInManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before this object wakes and
    /// after it is destroyed.
    /// </summary>
    private static LogInManager instance;
    public static LogInManager Instance
    {
        get 
        {
            return instance;
        }
    }

    [SerializeField]
    private VersionConfirm m_versionConfirm;

    [SerializeField]
    private UILabel m_stateLabel;

    [SerializeField]
    private UIProgressNumber m_progress;
    /// <summary>
    /// Stops StartLogin from authenticating twice. It is set when authentication starts and cleared
    /// on failure and when data loading ends.
    /// </summary>
    private bool m_bConnect;
    /// <summary>
    /// True when the InsertPlayer reply is "1". It chooses the first-connection gold grant after
    /// the menu loads and the tutorial and present branch in FadeInFinish.
    /// </summary>
    private bool m_firstConnect;

	void Awake ()
    {
        DontDestroyOnLoad(gameObject);
        instance = this;
        m_bConnect = false;
        BgmManager.EnableSingleTone();
        SfxManager.EnableSingleTone();
	}

    void Start()
    {
        GooglePlay.Instance.PlatformActivate();
        UnityToAndroid.checkConnect = true;
        m_stateLabel.text = "로그인이 필요 합니다.";
        // Table loading may still be running. If it is, SceneStart becomes TableData's completion
        // callback, so the version check never starts before the tables are ready.
        if (TableData.IsDone)
            SceneStart();
        else
            TableData.WaitCallBack = SceneStart;
    }

    void OnDestroy()
    {
        instance = null;
    }


    /// /////////////////////////////////////////////////
    /// 로그인까지 하는 함수.
    /// //////////////////////////////////////////////////
    void SceneStart()
    {
        m_stateLabel.text = "버전 확인중입니다.";
        CheckVersionConnect();
    }

    /// <summary>
    /// Used both as the version prompt's cancel callback and when the version is current.
    /// </summary>
    public void LoginStart()
    {
        StartLogin();
    }

    void CheckVersionConnect()
    {
        DBManager.Instance.CheckGameVersion();
        // The handler is assigned after the request is issued, the order every Connect method here
        // follows. Each assignment replaces the previous handler, which is why the steps run
        // strictly one after another.
        DBManager.Instance.WaitCallBackFnc = CheckVersionCallBack;
    }

    void CheckVersionCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            // The reply is the server version as text, parsed culture-independently so a '.'
            // decimal parses on any device locale. For example, "1.2" against a client version of
            // 1.1 opens the update prompt, while an equal or lower value goes straight to login.
            float ver = float.Parse(msg, System.Globalization.CultureInfo.InvariantCulture);
            if (ver > TableData.m_ClinetVersion)
            {
                m_versionConfirm.Enable();
                // Closing the prompt without updating still continues to login, because
                // VersionConfirm.Disable invokes this callback.
                m_versionConfirm.CancleCallBack = LoginStart;

            }
            else
                LoginStart();
        }
        else
        {
            // Every callback in this chain handles failure the same way. With no network, the
            // error prompt reruns the same Connect when the user retries. With a network, the
            // request is reissued at once.
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(CheckVersionConnect);
            }
            else
            {
                CheckVersionConnect();
            }
        }
    }

    public void StartLogin()
    {
        // Repeated taps while authentication is pending are ignored.
        if (!m_bConnect)
        {
            GooglePlay.Instance.Authenticate();
            m_bConnect = true;
            m_stateLabel.text = "구글 서비스에 접속 중입니다.";
            // The progress bar restarts from zero for the data chain that follows.
            m_progress.InitZero();
            SfxManager.Instance.Play(MENU.MOUSE_CLICK);
        }
    }

    /// <summary>
    /// Result handler for the authentication started in StartLogin. Only failure clears m_bConnect,
    /// so the player can tap login again, while success keeps it set until DataLoadFinish.
    /// </summary>
    public void AuthenticateFinish(bool success)
    {
        
        if (success)
            LogInSuccess();
        else
        {
            LogInFail();
            m_bConnect = false;
        }
    }
    
    void LogInSuccess()
    {
        m_stateLabel.text = "서비스 접속에 성공하였습니다.";
        UserInfo.m_logIn = true;
        // Invoke finds the method by its name string, so renaming LoadUserData means changing this
        // string too. The half-second delay keeps the success text on screen before the next
        // status.
        Invoke("LoadUserData", 0.5f);
    }

    void LogInFail()
    {
        UserInfo.m_logIn = false;
        m_stateLabel.text = "서비스 접속에 실패했습니다.";
        // After one second, the label goes back to the login prompt.
        Invoke("PleaseLogin", 1f);
    }

    void PleaseLogin()
    {
        m_stateLabel.text = "로그인이 필요 합니다.";
    }

    /// <summary>
    /// Last step of the chain: clears the login guard, fades the screen to opaque, and leaves the
    /// rest to FadeInFinish.
    /// </summary>
    void DataLoadFinish()
    {
        m_bConnect = false;
        SceneBlend.Instance.FadeIn();
        SceneBlend.Instance.FinishCallBack = FadeInFinish;
    }

    void FadeInFinish()
    {
        // Destroy takes effect only after this frame, so the lines below still run. SceneBlend
        // keeps its own object across scenes and finishes the fade-out.
        Destroy(gameObject);        
        SceneBlend.Instance.FadeOut();
        SceneBlend.Instance.FinishCallBack = FadeOutFinish;

        // Only one reward branch runs. A first connection gets the menu tutorial and the
        // first-connection gold present. Otherwise, the first of the three share flags equal to 2,
        // checked in this order, gets its gold update.
        if (m_firstConnect)
        {
            // Assigning Transform.parent keeps the world pose, so the local position, rotation and
            // scale are reset afterwards to place the tutorial at the UI root's origin.
            GameObject obj = (GameObject)Instantiate(Resources.Load("Tutorial/Prefabs/MenuTuto"));
            Transform trs = obj.transform;
            trs.parent = GameObject.Find("/UI Root").transform;
            trs.localPosition = Vector3.zero;
            trs.localRotation = Quaternion.identity;
            trs.localScale = Vector3.one;

            // The gold display refreshes before the present popup, so it already includes the 5000
            // added in FirstLodingCallBack.
            MenuMgr.Instance.m_shopMgr.GoldUIUpdate();
            UI_popupManager.Instance.OpenPopUP(UI_popupManager.POPUP.PRESENT);
            UI_popupManager.Instance.PaymentGold(UI_EventPresent.GOLD.FIVE_THOUSAND, UI_EventPresent.PAYMENT_STATE.FIRST_CONNECT);
        }
        else if (UserInfo.m_bFirstKakao == 2)
        {
            SharePresent.Instance.KakaGoldUpdate();
        }
        else if (UserInfo.m_bFirstWeb == 2)
        {
            SharePresent.Instance.WebGoldUpdate();
        }
        else if (UserInfo.m_bFirstFaceBook == 2)
        {
            SharePresent.Instance.FaceBookGoldUpdate();
        }
    }

    void FadeOutFinish()
    {
        SceneBlend.Instance.Disable();
        MenuMgr.Instance.m_noticeMgr.CheckNotice();
    }



    /// <summary>
    /// Unity calls this after each scene load. It waits until loading has fully ended, then acts
    /// only in the menu scene, either granting first-connection gold or finishing directly.
    /// </summary>
    System.Collections.IEnumerator OnLevelWasLoaded(int level)
    {
        while (Application.isLoadingLevel)
        {
            yield return 0;
        }

        if(Application.loadedLevelName == "10_Menu")
        {
            if (m_firstConnect)
            {
                FirstLodingConnect();
            }
            else
            {
                LogInFinish();
            }
        }
    }

    void FirstLodingConnect()
    {
        // Credits 5000 gold on the server. UserInfo gold rises by the same amount only in the
        // success callback, so the local total changes once, on the confirmed reply.
        DBManager.Instance.updateMoney(UserInfo.socialD, 5000);
        DBManager.Instance.WaitCallBackFnc = FirstLodingCallBack;
    }

    void FirstLodingCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            UserInfo.GoldUpdate(5000);
            LogInFinish();
        }
        else
        {
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(FirstLodingConnect);
            }
            else
            {
                FirstLodingConnect();
            }
        }
    }

    void LogInFinish()
    {
        // Fills the bar, then holds MenuMgr's block for the one-second pause in WaitChangeScene,
        // which releases it before the fade. The coroutine is started by its name string.
        m_progress.SetProgress(1f);
        MenuMgr.Instance.WaitBlock();
        MenuMgr.Instance.CheckComeInPushCall();
        m_stateLabel.text = "데이터 로드 완료";
        StartCoroutine("WaitChangeScene");
    }

    System.Collections.IEnumerator WaitChangeScene()
    {
        yield return new WaitForSeconds(1f);
        MenuMgr.Instance.ReleseBlock();
        DataLoadFinish();
    }

    void LoadUserData()
    {
        // Runs only after a successful authentication. The local user's id is passed to the
        // per-player requests that follow.
        UnityEngine.SocialPlatforms.ILocalUser info = Social.Active.localUser;
        UserInfo.userName = info.userName;
        UserInfo.socialD = info.id;
        m_stateLabel.text = "게임정보를 불러오는 중입니다.";
        LoginConnect();
    }

    void LoginConnect()
    {
        DBManager.Instance.InsertPlayer(UserInfo.socialD, UserInfo.userName);
        DBManager.Instance.WaitCallBackFnc = LoginCallBack;
    }

    void LoginCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            
            // A reply of exactly "1" marks a first connection. Any other text counts as a
            // returning player.
            m_firstConnect = (msg == "1");
            FirstGameConnect();

        }
        else
        {
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(LoginConnect);
            }
            else
            {
                LoginConnect();
            }
        }
    }


    void FirstGameConnect()
    {
       DBManager.Instance.SelectFirstPlay(UserInfo.socialD);
       DBManager.Instance.WaitCallBackFnc = FirstGame;
    }

    void FirstGame(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            
            // A reply of "0" sets m_firstPlay; any other text clears it.
            UserInfo.m_firstPlay = msg == "0" ? true : false;
            // Progress marks climb from 0.1 to 0.97 across the chain and reach 1 in LogInFinish. A
            // new step needs a value between its neighbours to keep the bar rising.
            m_progress.SetProgress(0.1f);         
            PlayerNameConnect();

        }
        else
        {
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(FirstGameConnect);
            }
            else
            {
                FirstGameConnect();
            }
        }
    }
    
    void PlayerNameConnect()
    {
        DBManager.Instance.UpdateSocialNameChange(UserInfo.socialD, UserInfo.userName);
        DBManager.Instance.WaitCallBackFnc = PlayerNameCallBack;
    }

    void PlayerNameCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            m_progress.SetProgress(0.15f); 
            PlayerInfoConnect();

        }
        else
        {
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(PlayerNameConnect);
            }
            else
            {
                PlayerNameConnect();
            }
        }
    }

    void PlayerInfoConnect()
    {
        // SelectPlayer and GetCharacter run as coroutines on this object, unlike the other
        // requests. They stop if this object is deactivated or destroyed before replying.
        StartCoroutine(DBManager.Instance.SelectPlayer(UserInfo.socialD));
        DBManager.Instance.WaitCallBackFnc = PlayerInfoCallBack;
    }

    void PlayerInfoCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            // The reply is comma separated: field 1 is gold, field 2 the character id and field 3
            // the score. For example, "id,300,2,1500" gives 300 gold, character 2 and score 1500.
            string[] data = msg.Split(',');

            //게임중 소셜 인증 하는 경우가 있으므로 불필요
            if (data[0] != UserInfo.socialD)
            {
            }
            UserInfo.Gold = int.Parse(data[1]);
            UserInfo.characterID = int.Parse(data[2]);
            UserInfo.Score = int.Parse(data[3]);
            m_progress.SetProgress(0.2f);
            PlayerCharacterListConnect();


        }
        else
        {
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(PlayerInfoConnect);
            }
            else
            {
                PlayerInfoConnect();
            }
        }
    }

    void PlayerCharacterListConnect()
    {
        StartCoroutine(DBManager.Instance.GetCharacter(UserInfo.socialD));
        DBManager.Instance.WaitCallBackFnc = PlayerCharacterListCallBack;
    }

    void PlayerCharacterListCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            // Each comma-separated value becomes one owned character id, in order; "1,3,4" gives a
            // three-element array. int.Parse throws on a non-numeric field.
            string[] data = msg.Split(',');
            int length = data.Length;
            UserInfo.haveCharacer = new int[length];
            for (int i = 0; i < length; ++i)
            {
                UserInfo.haveCharacer[i] = int.Parse(data[i]);
            }
            m_progress.SetProgress(0.3f); 
            MapConnect();
        }
        else
        {
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(PlayerCharacterListConnect);
            }
            else
            {
                PlayerCharacterListConnect();
            }
        }
    }

    void MapConnect()
    {
        DBManager.Instance.CheckMap();
        DBManager.Instance.WaitCallBackFnc = MapCallBack;
    }

    void MapCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            // The map index is stored without moving the progress bar, which stays at 0.3 until
            // the ads reply.
            UserInfo.mapIdx = int.Parse(msg);
            NoAdsConnect();
        }
        else
        {
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(MapConnect);
            }
            else
            {
                MapConnect();
            }
        }
    }

    void NoAdsConnect()
    {
        DBManager.Instance.CheckAds(UserInfo.socialD);
        DBManager.Instance.WaitCallBackFnc = NoAdsCallBack;
    }

    void NoAdsCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            // Any reply other than "0" turns the no-ads flag on.
            UserInfo.bNoAds = msg != "0";
            m_progress.SetProgress(0.4f); 
            PlayTimeConnect();
        }
        else
        {
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(NoAdsConnect);
            }
            else
            {
                NoAdsConnect();
            }
        }
    }

    void PlayTimeConnect()
    {
        DBManager.Instance.CheckPlayTime(UserInfo.socialD);
        DBManager.Instance.WaitCallBackFnc = PlayTimeCallBack;
    }

    void PlayTimeCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            UserInfo.playTime = int.Parse(msg);
            m_progress.SetProgress(0.5f); 
            TotalRankConnect();
        }
        else
        {
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(PlayTimeConnect);
            }
            else
            {
                PlayTimeConnect();
            }
        }
    }

    void TotalRankConnect()
    {
        DBManager.Instance.CheckOverallRanking(UserInfo.socialD);
        DBManager.Instance.WaitCallBackFnc = TotalRankCallBack;
    }

    void TotalRankCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            UserInfo.myTotalRank = int.Parse(msg);
            m_progress.SetProgress(0.6f); 
            KakaoConnect();
        }
        else
        {
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(TotalRankConnect);
            }
            else
            {
                TotalRankConnect();
            }
        }
    }

  



    void KakaoConnect()
    {
        DBManager.Instance.SelectKakaoLink(UserInfo.socialD);
        DBManager.Instance.WaitCallBackFnc = KakaoCallBack;

    }

    void KakaoCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            m_progress.SetProgress(0.7f); 
            // This flag and the two read in the next steps are checked again in FadeInFinish,
            // where a value of 2 triggers the matching gold update.
            UserInfo.m_bFirstKakao = int.Parse(msg);
            FaceBookConnect();
        }
        else
        {
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(KakaoConnect);
            }
            else
            {
                KakaoConnect();
            }
        }
    }

    void FaceBookConnect()
    {
        DBManager.Instance.SelectFaceBook(UserInfo.socialD);
        DBManager.Instance.WaitCallBackFnc = FaceBookCallBack;

    }

    void FaceBookCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            m_progress.SetProgress(0.8f); 
            UserInfo.m_bFirstFaceBook = int.Parse(msg);
            WebConnect();
        }
        else
        {
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(FaceBookConnect);
            }
            else
            {
                FaceBookConnect();
            }
        }
    }

    void WebConnect()
    {
        DBManager.Instance.SelectHomePage(UserInfo.socialD);
        DBManager.Instance.WaitCallBackFnc = WebCallBack;
    }

    void WebCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            m_progress.SetProgress(0.85f);
            UserInfo.m_bFirstWeb = int.Parse(msg);
            EventConnect();
        }
        else
        {
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(WebConnect);
            }
            else
            {
                WebConnect();
            }
        }
    }



    void EventConnect()
    {
        DBManager.Instance.CheckEvent();
        DBManager.Instance.WaitCallBackFnc = EventCallBack;
    }

    void EventCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            m_progress.SetProgress(0.9f);
            // The raw reply text goes to EventManager unparsed.
            EventManager.SetEventIdx(msg);
            UpdateNoticeTodayConnect();
            
        }

        else
        {
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(EventConnect);
            }
            else
            {
                EventConnect();
            }
        }
    }

    void UpdateNoticeTodayConnect()
    {
        DBManager.Instance.UpdateNoticeToday();
        DBManager.Instance.WaitCallBackFnc = UpdateNoticeTodayCallBack;
    }

    void UpdateNoticeTodayCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            m_progress.SetProgress(0.91f);
            NotifyCheckConnect();
        }
        else
        {
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(UpdateNoticeTodayConnect);
            }
            else
            {
                UpdateNoticeTodayConnect();
            }
        }
    }

    void NotifyCheckConnect()
    {
        DBManager.Instance.SelectNoticeToday();
        DBManager.Instance.WaitCallBackFnc = NotifyCheckCallBack;
    }

    void NotifyCheckCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            // notify is true only for a reply of exactly "0".
            UserInfo.notify = (msg == "0");
            m_progress.SetProgress(0.93f);
            TopRankConnect();            
        }
        else
        {
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(NotifyCheckConnect);
            }
            else
            {
                NotifyCheckConnect();
            }
        }
    }

    void TopRankConnect()
    {
        DBManager.Instance.SelectTopRank();
        DBManager.Instance.WaitCallBackFnc = TopRankCallBack;
    }

    void TopRankCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            // The whole reply is handed to RankTable as text.
            RankTable.SetTable(msg);
            m_progress.SetProgress(0.95f);
            TalkConnect();
        }
        else
        {
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(TopRankConnect);
            }
            else
            {
                TopRankConnect();
            }
        }
    }

    void TalkConnect()
    {
        DBManager.Instance.SelectTalk(UserInfo.socialD);
        DBManager.Instance.WaitCallBackFnc = TalkCallBack;
    }

    void TalkCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            // Every '%' in the comment becomes a space; "hi%there" is stored as "hi there".
            // Loading the menu scene here hands the chain over to OnLevelWasLoaded.
            UserInfo.userComment = msg.Replace('%',' ');
            m_progress.SetProgress(0.97f);
            Application.LoadLevel("10_Menu");
        }
        else
        {
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(TalkConnect);
            }
            else
            {
                TalkConnect();
            }
        }
    }
}
