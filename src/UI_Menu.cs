/*
 * Coordinates the main menu. It switches the center and bottom parts between logged-in,
 * logged-out, main and character-select states, opens popups through the popup manager, and
 * handles the back key and quitting behind an interstitial ad. The first-time share flows save a
 * user flag to the database and wait on a PBool that the database callback sets. They retry on
 * failure and then open the share link.
 */
using UnityEngine;

public class UI_Menu : MonoBehaviour
{
	public UI_Menu_Buttom m_menuButtom;
	[SerializeField] private UI_Menu_Center m_menuCenter = null;
	public UICharacterView m_charcterVeiw;
	[SerializeField] private GameObject m_lockObj = null;
	[SerializeField] private UI_popupManager m_popupMgr = null;
	[SerializeField] private MenuMainButton m_menuMainButton = null;
	[SerializeField] private UI_userCommnet m_userComment = null;

	private bool m_characterView;
	private bool m_eventView;

	/// <summary>
	/// The wait screen watches this flag, and the share callbacks set it true once the database
	/// update succeeds.
	/// </summary>
	private PBool m_dbSendBool = new PBool();

	public void Init()
	{
		m_menuMainButton.Init();
		m_userComment.Init();
	}

	public void EnableLock()
	{
		m_lockObj.SetActive(true);
	}

	public void DisableLock()
	{
		m_lockObj.SetActive(false);
	}

	public void LoginState()
	{
		m_menuButtom.LogInState();
		m_menuCenter.LogInState();
	}

	public void LogOutState()
	{
		m_menuButtom.LogOutState();
		m_menuCenter.LogOutState();
		m_charcterVeiw.Relese();
	}

	public void ChacterSelect()
	{
		m_characterView = true;
		m_menuCenter.ChacterSelect();
		m_menuButtom.ChacterSelect(m_charcterVeiw.CurrCharacterID);
		m_userComment.UnView();
	}

	public void ChangeCahracterSuccess()
	{
		m_charcterVeiw.ChangeCahracterSuccess();
	}

	public void MainUI()
	{
		m_characterView = false;
		m_menuCenter.MainButton();
		m_menuButtom.MainButton();
		m_charcterVeiw.SelectFinish();
		m_userComment.View();
	}

	public void CharacterViewInit()
	{
		m_charcterVeiw.Init();
	}

	public void ViewUserInfo()
	{
		m_popupMgr.OpenPopUP(UI_popupManager.POPUP.INFO);
	}

	public void PaymentPopup()
	{
		// 결제 팝업
		m_popupMgr.OpenPopUP(UI_popupManager.POPUP.PAYMENT);
	}

	/// <summary>
	/// In character select with no popup open, back returns to the main UI; otherwise the default
	/// back handling runs.
	/// </summary>
	public void EscapeEvent()
	{
		if (!m_characterView)
		{
			DefualtEscapeEvent();
		}
		else
		{
			if (UI_popupManager.Instance.IsOpen)
			{
				DefualtEscapeEvent();
			}
			else
			{
				MainUI();
			}
		}
	}

	private void DefualtEscapeEvent()
	{
		// Nothing happens while the ad wait screen is up. Otherwise back closes the open popup or
		// asks for confirmation before quitting.
		if (!AdLoadWait.Instance.IsOpen)
		{
			if (UI_popupManager.Instance.IsOpen)
			{
				UI_popupManager.Instance.ClosePopUP();
			}
			else
			{
				UI_popupManager.Instance.OpenPopUP(UI_popupManager.POPUP.CONFIRM);
				UI_popupManager.Instance.ConfirmMessage("게임을 종료하시겠습니까", ApplicationQuit);
			}
		}
	}

	private void ApplicationQuit()
	{
		// Quits at once if an interstitial is loaded; otherwise it waits until the load flag turns
		// true and then quits.
		if ((GoogleAdsManager.isLoadInterstitial.bValue))
		{
			Application.Quit();
		}
		else
		{
			AdLoadWait.Instance.Wait(Application.Quit, GoogleAdsManager.isLoadInterstitial);
		}
	}

	public void AdsView()
	{
		if (null != GoogleAdsManager.Instance)
		{
			if ((GoogleAdsManager.isLoadInterstitial.bValue))
			{

				GoogleAdsManager.Instance.ShowInterstitial();
			}
			else
			{
				AdLoadWait.Instance.Wait(GoogleAdsManager.Instance.ShowInterstitial, GoogleAdsManager.isLoadInterstitial);
			}
		}
	}

	public void KakaoTalk()
	{
		if (null != UnityToAndroid.getInst())
		{
			// On the first share the flag is set to 2 and saved, and the link opens after the save
			// is confirmed. Later taps open the link directly.
			if (UserInfo.m_bFirstKakao == 0)
			{
				UserInfo.m_bFirstKakao = 2;

				SendToDBShareKakao();
				// The flag is reset to false so the wait ends only when SendKaKaoCallBack reports
				// success.
				m_dbSendBool.bValue = false;
				AdLoadWait.Instance.Wait(OpenKakaoLinke, m_dbSendBool);
			}
			else
			{
				UnityToAndroid.getInst().KakaoLinkActivate();
			}
		}
	}

	private void SendToDBShareKakao()
	{
		DBManager.Instance.UpdateKakaoLink(UserInfo.socialD, UserInfo.m_bFirstKakao);
		DBManager.Instance.WaitCallBackFnc = SendKaKaoCallBack;
	}

	private void SendKaKaoCallBack(bool bSuccess, string msg)
	{
		if (bSuccess)
		{
			m_dbSendBool.bValue = true;
		}
		else
		{
			// With no network, the error UI gets the resend as its retry action. With a network,
			// the send is retried at once.
			if (false == UnityToAndroid.isNetworkConn)
			{
				UIConnectState.CreateError(SendToDBShareKakao);
			}
			else
			{
				SendToDBShareKakao();
			}
		}
	}

	private void OpenKakaoLinke()
	{
		SharePresent.Instance.StartShare(SharePresent.SHARE.KAKAO);
		UnityToAndroid.getInst().KakaoLinkActivate();	
	}

	public void NothinkWeb()
	{
		if (null != UnityToAndroid.getInst())
		{
			// Same first-time flow as KakaoTalk, but for the homepage link.
			if (UserInfo.m_bFirstWeb == 0)
			{
				UserInfo.m_bFirstWeb = 2;

				SendToDBShareWeb();
				m_dbSendBool.bValue = false;
				AdLoadWait.Instance.Wait(OpenWebLinke, m_dbSendBool);
			}
			else
			{
				UnityToAndroid.getInst().HomepageMove();
			}
		}
	}

    public void RenreviaWeb()
    {
        UnityToAndroid.getInst().RenreviaMove();
    }

	private void SendToDBShareWeb()
	{
		DBManager.Instance.UpdateHomePage(UserInfo.socialD, UserInfo.m_bFirstWeb);
		DBManager.Instance.WaitCallBackFnc = SendWebCallBack;
	}

	private void SendWebCallBack(bool bSuccess, string msg)
	{
		if (bSuccess)
		{
			m_dbSendBool.bValue = true;
		}
		else
		{
			// Same retry rules as SendKaKaoCallBack.
			if (false == UnityToAndroid.isNetworkConn)
			{
				UIConnectState.CreateError(SendToDBShareWeb);
			}
			else
			{
				SendToDBShareWeb();
			}
		}
	}

	private void OpenWebLinke()
	{
		SharePresent.Instance.StartShare(SharePresent.SHARE.WEB);
		UnityToAndroid.getInst().HomepageMove();
	}

	public void ButtonClickSound()
	{
		SfxManager.Instance.Play(MENU.MOUSE_CLICK, 1);
	}
}
