/*
 * Pays out a random reward. PlayPresent rolls a multiplier, sends the total through DBManager and,
 * on a successful callback, spawns a box whose animation end reveals the multiplier on RotUV. When
 * that roll finishes, Update runs whichever step MoneyCreateFnc holds: coins spawn every 0.1
 * seconds until m_currMoney is spent, then after one second the scene fades and loads the empty
 * scene. Start sets MoneyCreateFnc and hides the object, so it must run before Update.
 */
using UnityEngine;

public class PresentMgr : MonoBehaviour {

	private delegate void FncPointer();

	[SerializeField]
	Transform m_goldStartPos;
	[SerializeField]
	Transform m_goldEndPos;
	[SerializeField]
	GameObject m_goldPrefab;

	[SerializeField]
	GameObject m_boxPrefab;

	[SerializeField]
	UILabel m_gold;
	[SerializeField]
	RotUV m_multyUI;

	GameObject m_myObj;

	float m_moneyDistance;

	int m_currMoney;
	FncPointer MoneyCreateFnc;

	float m_createTime;

	int m_multyValue;
	
	void Start() {
		MoneyCreateFnc = P_VoidFnc;
		m_myObj = gameObject;
		m_myObj.SetActive(false);
	}

	public void PlayPresent() {
		// Integer Random.Range excludes 100, so rand is 0..99: 0-2 give 5, 3-9 give 4, 10-24 give
		// 3, 25-49 give 2, and the other 50 values give 1.
		int rand = Random.Range(0, 100); 

		if(rand < 3) {//3%
			m_multyValue = 5;
		} else if(rand < 10) {//7%
			m_multyValue = 4;
		} else if(rand < 25) {//15%
			m_multyValue = 3;
		} else if(rand < 50) {//25%
			m_multyValue = 2;
		} else {
			m_multyValue = 1;
		}
		// Example: playLevel 12 with multiplier 3 gives 36, the amount CreateMoney later spends
		// down to zero.
		m_currMoney = PlayInfo.playLevel * m_multyValue;

		UnityToAndroid.checkConnect = true;
		GoldUpdateConnect();
	}

	void GoldUpdateConnect() {
		DBManager.Instance.updateMoney(UserInfo.socialD, m_currMoney);
		DBManager.Instance.WaitCallBackFnc = GoldUpdateCallBack;
	}

	/// <summary>
	/// With no network the error UI is given GoldUpdateConnect to retry; otherwise the update is
	/// retried at once, again on each failure.
	/// </summary>
	void GoldUpdateCallBack(bool bSuccess, string strValue) {
		if(bSuccess) {
			Transform boxTrs = (Instantiate(m_boxPrefab) as GameObject).transform;
			PresentBox pbox = boxTrs.GetComponentInChildren<PresentBox>();
			pbox.AniCallBack = AniFinish;
			boxTrs.parent = Camera.main.transform;
			boxTrs.localPosition = new Vector3(0f, 0f, 10f);
		}else if(!UnityToAndroid.isNetworkConn) {
			UIConnectState.CreateError(GoldUpdateConnect);
		} else {
			GoldUpdateConnect();
		}
	}

	void AniFinish() {
		m_myObj.SetActive(true);
		m_gold.text = PlayInfo.playLevel.ToString();
		m_multyUI.SetValue(m_multyValue);

		m_multyUI.FinishCallBack = MoneyFinish;
	}

	void MoneyFinish() {
		m_moneyDistance = (m_goldStartPos.position - m_goldEndPos.position).magnitude;
		MoneyCreateFnc = P_MoneyCreate;
		m_createTime = 0;
		PlayInfo.PlayMoney = 0;
	}

	/// <summary>
	/// Each coin is 100 while more than 100 is left, 10 while more than 10 is left, else 1. Example:
	/// 36 becomes 10, 10, 10, then six coins of 1.
	/// </summary>
	void CreateMoney() {
		int coinMoney;
		if(m_currMoney > 100) {
			coinMoney = 100;
			m_currMoney -= 100;
		} else if(m_currMoney > 10) {
			coinMoney = 10;
			m_currMoney -= 10;
		} else {
			coinMoney = 1;
			m_currMoney -= 1;
		}

		// The control point sits one start-to-end distance above the start, shifted sideways by
		// -0.5 to 1 times that distance.
		Vector3 dirPos = m_goldStartPos.position + (Vector3.up*m_moneyDistance) + (Vector3.right*(m_moneyDistance*(Random.Range(-0.5f, 1f))));
		(Instantiate(m_goldPrefab) as GameObject).GetComponent<PresentGold>()
			.StartPos(m_goldStartPos.position, m_goldEndPos.position, dirPos, coinMoney);
	}

	void P_VoidFnc() {

		}

	void P_MoneyCreate() {
		m_createTime += Time.deltaTime;

		if(m_createTime > 0.1f) {
			if(m_currMoney > 0) {//연출
				SfxManager.Instance.Play(SFX.GOLD, 3);
				CreateMoney();
				m_createTime = 0;
			} else {
				MoneyCreateFnc = P_FinishWait;
				m_createTime = 0;
			}
		}
	}

	void P_FinishWait() {
		UnityToAndroid.checkConnect = true;
		m_createTime += Time.deltaTime;

		if(m_createTime > 1f) {
			MoneyCreateFnc = P_VoidFnc;
			SceneBlend.Instance.FadeIn();
			SceneBlend.Instance.FinishCallBack = FadeFinish;
		}
	}

	void Update() {
		MoneyCreateFnc();
	}

	void FadeFinish() {
		EmptyManager.bClearFinish = true;
		Application.LoadLevel("40_Empty");
	}
}
