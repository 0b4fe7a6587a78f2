/*
 * Rewards 1000 gold for sharing through KakaoTalk, Facebook or the web page. StartShare records
 * which share was started; when the app regains focus, OnApplicationFocus runs the matching reward
 * once. Each reward clears the shared flag, marks the share as done in UserInfo and registers a
 * wait with AdLoadWait. It then chains two database calls: the share-flag update, then, once that
 * succeeds, a 1000-gold update whose success sets the flag. The waiting finish method then credits
 * the gold locally, refreshes the label and opens the present popup.
 */
using UnityEngine;

public class SharePresent : MonoBehaviour 
{
    private static SharePresent instance;

    //공유 종류
    public enum SHARE { 
        KAKAO,
        FACE_BOOK,
        WEB,
        COUNT
    };
    /// <summary>
    /// COUNT means that no share is pending.
    /// </summary>
    private SHARE m_currShare = SHARE.COUNT;

    // 골드 송신후 성공여부 체크용
    private PBool m_dbSendBool = new PBool();

    public static SharePresent Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        instance = null;
    }

    public void StartShare(SHARE share)
    {
        m_currShare = share;
    }

    public void OnApplicationFocus(bool focus)
    {
        //다시 포커스 될떄 혹시 소셜을 눌렀을 경우
        if (focus)
        {
            switch (m_currShare)
            {
                case SHARE.KAKAO: KakaGoldUpdate(); break;
                case SHARE.FACE_BOOK: FaceBookGoldUpdate(); break;
                case SHARE.WEB: WebGoldUpdate(); break;
            }
            // The choice is reset even when no case matched, so a later focus event without
            // StartShare grants nothing.
            m_currShare = SHARE.COUNT;
        }
    }


    //////////////////////////////////////////////////////////////////////////
    // 15. 소셜 선물 하기

    //카톡 선물
    public void KakaGoldUpdate()
    {
        // The flag must be false before AdLoadWait starts waiting, or a value left true by an
        // earlier reward would end the wait at once; all three rewards share this one flag.
        m_dbSendBool.bValue = false;

        UserInfo.m_bFirstKakao = 1;
        KakaoLinkConnect();

        AdLoadWait.Instance.Wait(KaKaoFinish, m_dbSendBool);


		// The achievement is reported at once, before either database call has succeeded.
		GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_KAKAO_SHARE"); //구글업적
	}
    private void KakaoLinkConnect()
    {
        // Sends the first-share value set just before, 1. A failure while the network is up
        // resends it with no limit; a lost connection leaves the retry to the connection error
        // dialog.
        DBManager.Instance.UpdateKakaoLink(UserInfo.socialD, UserInfo.m_bFirstKakao);

        DBManager.Instance.WaitCallBackFnc = KakaoLinkCallBack;
    }

    private void KakaoLinkCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            KakaoGoldConnect();
        }
        else if (!UnityToAndroid.isNetworkConn)
        {
            UIConnectState.CreateError(KakaoLinkConnect);
        }
        else
        {
            KakaoLinkConnect();
        }
    }

    private void KakaoGoldConnect()
    {
        // This runs only after the link update succeeded, so gold is granted only for a recorded
        // share.
        DBManager.Instance.updateMoney(UserInfo.socialD, 1000);
        DBManager.Instance.WaitCallBackFnc = KaKaoGoldCallBack;
    }

    private void KaKaoGoldCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            m_dbSendBool.bValue = true;
        }
        else if (!UnityToAndroid.isNetworkConn)
        {
            UIConnectState.CreateError(KakaoGoldConnect);
        }
        else
        {
            KakaoGoldConnect();
        }
    }

    private void KaKaoFinish()
    {
        // Local gold is credited only here, after the server accepted the 1000-gold update.
        UserInfo.GoldUpdate(1000);

        //UI Update
        MenuMgr.Instance.m_shopMgr.GoldUIUpdate();

        //팝업 Open
        UI_popupManager.Instance.OpenPopUP(UI_popupManager.POPUP.PRESENT);
        UI_popupManager.Instance.PaymentGold(UI_EventPresent.GOLD.THOUSAND, UI_EventPresent.PAYMENT_STATE.KAKAO_TALK);
    }



    //페북 선물
    public void FaceBookGoldUpdate()
    {
        // Same sequence as the Kakao reward, using the Facebook flag, request and popup state.
        m_dbSendBool.bValue = false;

        UserInfo.m_bFirstFaceBook = 1;
        FaceBookLinkConnect();

        AdLoadWait.Instance.Wait(FaceBookFinish, m_dbSendBool);


		GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_FACEBOOK_SHARE");//구글업적
	}

    private void FaceBookLinkConnect()
    {
        DBManager.Instance.UpdateFaceBook(UserInfo.socialD, UserInfo.m_bFirstFaceBook);

        DBManager.Instance.WaitCallBackFnc = FaceBookLinkCallBack;
    }

    private void FaceBookLinkCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            FaceBookGoldConnect();
        }
        else if (!UnityToAndroid.isNetworkConn)
        {
            UIConnectState.CreateError(FaceBookLinkConnect);
        }
        else
        {
            FaceBookLinkConnect();
        }
    }

    private void FaceBookGoldConnect()
    {
        DBManager.Instance.updateMoney(UserInfo.socialD, 1000);
        DBManager.Instance.WaitCallBackFnc = FaceBookGoldCallBack;
    }

    private void FaceBookGoldCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            m_dbSendBool.bValue = true;
        }
        else if (!UnityToAndroid.isNetworkConn)
        {
            UIConnectState.CreateError(FaceBookGoldConnect);
        }
        else
        {
            FaceBookGoldConnect();
        }
    }

    private void FaceBookFinish()
    {
        UserInfo.GoldUpdate(1000);

        //UI Update
        MenuMgr.Instance.m_shopMgr.GoldUIUpdate();

        //팝업 Open
        UI_popupManager.Instance.OpenPopUP(UI_popupManager.POPUP.PRESENT);
        UI_popupManager.Instance.PaymentGold(UI_EventPresent.GOLD.THOUSAND, UI_EventPresent.PAYMENT_STATE.FACE_BOOK);
    }


    //웹선물
    public void WebGoldUpdate()
    {
        // Same sequence again for the web page; this path reports no achievement.
        m_dbSendBool.bValue = false;

        UserInfo.m_bFirstWeb = 1;
        WebLinkConnect();

        AdLoadWait.Instance.Wait(WebFinish, m_dbSendBool);
    }

    private void WebLinkConnect()
    {
        DBManager.Instance.UpdateHomePage(UserInfo.socialD, UserInfo.m_bFirstWeb);

        DBManager.Instance.WaitCallBackFnc = WebLinkCallBack;
    }

    private void WebLinkCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            WebGoldConnect();
        }
        else if (!UnityToAndroid.isNetworkConn)
        {
            UIConnectState.CreateError(WebLinkConnect);
        }
        else
        {
            WebLinkConnect();
        }
    }

    private void WebGoldConnect()
    {
        DBManager.Instance.updateMoney(UserInfo.socialD, 1000);
        DBManager.Instance.WaitCallBackFnc = WebGoldCallBack;
    }

    private void WebGoldCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            m_dbSendBool.bValue = true;
        }
        else if (!UnityToAndroid.isNetworkConn)
        {
            UIConnectState.CreateError(WebGoldConnect);
        }
        else
        {
            WebGoldConnect();
        }
    }

    private void WebFinish()
    {
        UserInfo.GoldUpdate(1000);

        //UI Update
        MenuMgr.Instance.m_shopMgr.GoldUIUpdate();

        //팝업 Open
        UI_popupManager.Instance.OpenPopUP(UI_popupManager.POPUP.PRESENT);
        UI_popupManager.Instance.PaymentGold(UI_EventPresent.GOLD.THOUSAND, UI_EventPresent.PAYMENT_STATE.WEB_OPEN);
    }

}
