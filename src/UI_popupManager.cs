/*
 * Keeps at most one popup open, chosen by POPUP from the serialized array, with a back block
 * behind it while open. Opening a popup first disables the current one. The message helpers only
 * fill in a popup's content and do not open it.
 */
using UnityEngine;

public class UI_popupManager : MonoBehaviour
{
	public enum POPUP
	{
		INFO = 0,
		PAYMENT,
		MESSAGE,
		CONFIRM,
		PRESENT,
		START_READY,
	}

	/// <summary>
	/// The order must match POPUP, because the enum value is the index and the helpers cast fixed
	/// slots to their popup types.
	/// </summary>
	[SerializeField] private UI_popupInterface[] m_popupUI = null;
	[SerializeField] private GameObject m_backBlock = null;

	private UI_popupInterface m_currOpen;
	private static UI_popupManager instance;

	public static UI_popupManager Instance { get { return instance; } }

	public bool IsOpen { get { return null != m_currOpen; } }
	void Awake()
	{
		m_backBlock.SetActive(false);
		m_currOpen = null;
		instance = this;
	}

	void OnDestroy()
	{
		instance = null;
	}

	public void OpenPopUP(POPUP state)
	{
		if (null != m_currOpen)
		{
			m_currOpen.Disable();
		}

		m_currOpen = m_popupUI[(int)state];
		// If a popup refuses to open, nothing is left current and no sound or back block is shown;
		// the previous popup stays disabled.
		if (false == m_currOpen.Enable())
			m_currOpen = null;
		else
		{
			SfxManager.Instance.Play(MENU.POP_UP, 0);
			m_backBlock.SetActive(true);
		}

	}

	public void AlertMassege(string msg)
	{
		((UI_Alert)m_popupUI[(int)POPUP.MESSAGE]).AlertText = msg;
	}

	public void ConfirmMessage(string msg, UI_Confirm.FncPointer callBackFnc)
	{
		UI_Confirm confirm = ((UI_Confirm)m_popupUI[(int)POPUP.CONFIRM]);
		confirm.Comment = msg;
		confirm.OkCallBack = callBackFnc;
	}

	public void PaymentGold(UI_EventPresent.GOLD gold, UI_EventPresent.PAYMENT_STATE state)
	{
		UI_EventPresent eventP = ((UI_EventPresent)m_popupUI[(int)POPUP.PRESENT]);
		eventP.SetTitle(state);
		eventP.SetGold(gold);
	}

	public void ClosePopUP()
	{
		if (null != m_currOpen)
		{
			SfxManager.Instance.Play(MENU.POP_CLOSE, 0);

			m_currOpen.Disable();
			m_backBlock.SetActive(false);
			m_currOpen = null;
		}
	}
	 
}
