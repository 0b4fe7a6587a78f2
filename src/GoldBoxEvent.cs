/*
 * Drives the daily gold box event icon in the menu. The first instance in a session stays hidden
 * until the server confirms the event check, and the static init flag lets later instances show at
 * once. A click asks the server to open a box, then picks a random prize, records it on the server
 * and shows the box animation through GoldBoxView. m_dbSendBool is cleared before each request and
 * set true by its success callback, and it is what AdLoadWait.Wait receives with the UI step to
 * run.
 */
using UnityEngine;

public class GoldBoxEvent : MonoBehaviour
{
	/// <summary>
	/// 에셋번들로 로드된 eventUi를 종속시킬 Transform
	/// </summary>
	private Transform m_myTrs;

	/// <summary>
	/// 상자를 열었을때 생성될 대체 오브젝트
	/// </summary>
	[SerializeField]
	private GameObject m_goldBoxPrefab;

	private UI_EventPresent.GOLD m_prizeGold;

	private PBool m_dbSendBool = new PBool() ;

	/// <summary>
	/// Static, so it stays set for later instances after the first successful check.
	/// </summary>
	private static bool init = false;

	private void Awake()
	{
        if (!init)
        {
            gameObject.SetActive(false);
            m_dbSendBool.bValue = false;
            AdLoadWait.Instance.Wait(OpenUI, m_dbSendBool);
			SendToDBConnect();
        }
        else
        {
            gameObject.SetActive(true);
        }
	}

	/// <summary>
	/// 서버로 정보 요청
	/// </summary>
	private void SendToDBConnect()
	{
		DBManager.Instance.CheckEventGoldBox(UserInfo.socialD);
		DBManager.Instance.WaitCallBackFnc = ConnectCallBack;
	}

	private void ConnectCallBack(bool bSuccess, string msg)
	{
		if (bSuccess)
		{
			m_dbSendBool.bValue = true;
            init = true;
        }
		else
		{
			if(!UnityToAndroid.isNetworkConn)
			{
				UIConnectState.CreateError(SendToDBConnect);
			}
			else
			{
				SendToDBConnect();
			}
		}
	}

	/// <summary>
	/// 이벤트 UI 오픈
	/// </summary>
	private void OpenUI()
	{
		gameObject.SetActive(true);
	}

	/// <summary>
	/// 아이콘 클릭
	/// </summary>
	public void IconClick()
	{
		SfxManager.Instance.Play(MENU.MOUSE_CLICK, 1);

		MenuMgr.Instance.WaitBlock();
		// The menu stays blocked from here until the empty-box popup or GoldBoxView.AniFinish
		// releases it.
		m_dbSendBool.bValue = false;
		SendToDBCheckEvent();
	}

	/// <summary>
	/// 서버로 정보 요청
	/// </summary>
	private void SendToDBCheckEvent()
	{
		DBManager.Instance.UpdateEventGoldBox(UserInfo.socialD, 1);
		DBManager.Instance.WaitCallBackFnc = CheckCallBack;
	}

	private void CheckCallBack(bool bSuccess, string msg)
	{
		if (bSuccess)
		{
			m_dbSendBool.bValue = true;
			// A reply of "-1" means no closed boxes remain for today; any other reply opens one.
			if ("-1" != msg)
			{
				OpenBox();
			}
			else
			{
				UI_popupManager.Instance.OpenPopUP(UI_popupManager.POPUP.MESSAGE);
				UI_popupManager.Instance.AlertMassege("모든 상자가 열렸습니다\n내일 다시 참여해주세요");
				MenuMgr.Instance.ReleseBlock();
			}
		}
		else
		{
			if (!UnityToAndroid.isNetworkConn)
			{
				UIConnectState.CreateError(SendToDBCheckEvent);
			}
			else
			{
				SendToDBCheckEvent();
			}
		}
	}

	/// <summary>
	/// 상자 열기
	/// </summary>
	private void OpenBox()
	{
		// Random.Range with ints excludes 100, giving 0 to 99: 0 gives 1000 gold (1%), 1 to 5 give
		// 500 (5%), 6 to 29 give 300 (24%), 30 to 99 give 100 (70%).
		int rnd = Random.Range(0, 100);
		if (1 > rnd)
		{
			// 천골드
            m_prizeGold = UI_EventPresent.GOLD.THOUSAND;
		}
		else if (6 > rnd)
		{
			// 500골드
            m_prizeGold = UI_EventPresent.GOLD.FIVE_HUNDRED;
		}
		else if (30 > rnd)
		{
			// 300골드
            m_prizeGold = UI_EventPresent.GOLD.THREE_HUNDRED;
		}
		else
		{
			// 100골드
            m_prizeGold = UI_EventPresent.GOLD.HUNDRED;
        }
		SendToDBPrizeGold();

        m_dbSendBool.bValue = false;
        AdLoadWait.Instance.Wait(OpenGoldUI, m_dbSendBool);
	}

	/// <summary>
	/// 상품 골드를 업데이트 해준다.
	/// </summary>
	private void SendToDBPrizeGold()
	{
		// The gold amount is looked up in UI_EventPresent.PrizeGold by the enum's integer value.
		DBManager.Instance.updateMoney(UserInfo.socialD, UI_EventPresent.PrizeGold[(int)m_prizeGold]);
		DBManager.Instance.WaitCallBackFnc = PrizeGoldCallBack;
	}

	private void PrizeGoldCallBack(bool bSuccess, string msg)
	{
		if (bSuccess)
		{
			m_dbSendBool.bValue = true;
			// Local gold changes only after the server accepts the amount.
			UserInfo.GoldUpdate(UI_EventPresent.PrizeGold[(int)m_prizeGold]);
		}
		else
		{
			if (!UnityToAndroid.isNetworkConn)
			{
				UIConnectState.CreateError(SendToDBPrizeGold);
			}
			else
			{
				SendToDBPrizeGold();
			}
		}
	}

	/// <summary>
	/// 대체 아이템 생성
	/// </summary>
	private void OpenGoldUI()
    {
        GameObject obj = (GameObject)Instantiate(m_goldBoxPrefab, Vector3.zero, Quaternion.identity);
        GoldBoxView view = obj.GetComponent<GoldBoxView>();
        view.PrizeGold(m_prizeGold);
	}
}
