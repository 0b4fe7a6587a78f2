/*
 * User comment box. It shows the saved comment and fades in or out with the menu. It strips line
 * breaks and percent signs as the user types, and saves the label text to the database while a
 * wait screen blocks until the callback arrives.
 */
using UnityEngine;

public class UI_userCommnet : MonoBehaviour
{
	private const char enter = '\n';
	private const char empty = '\0';
	private const char space = ' ';
	private const char lockChr = '%';
	
	[SerializeField] private UIInput m_input = null;
	[SerializeField] private UILabel m_labelTxt = null;
	[SerializeField] private TweenAlpha m_lastTweenAlpha = null;

	private PBool m_pbool = new PBool();

	public void Init()
	{
		m_input.defaultText = UserInfo.userComment;
		m_labelTxt.text = UserInfo.userComment;
	}

	public void View()
	{
		m_lastTweenAlpha.from = 0.0f;
		m_lastTweenAlpha.to = 1.0f;
		m_lastTweenAlpha.ResetToBeginning();
		m_lastTweenAlpha.enabled = true;
	}

	public void UnView()
	{
		m_lastTweenAlpha.from = 1.0f;
		m_lastTweenAlpha.to = 0.0f;
		m_lastTweenAlpha.ResetToBeginning();
		m_lastTweenAlpha.enabled = true;
	}

	// 엔터띄우기 금지
	public void NoLine()
	{
		string str = m_input.value;
		m_input.value = str.Replace(enter.ToString(), string.Empty);
		m_input.value = m_input.value.Replace(lockChr.ToString(), string.Empty);
	}

	//db로 전송할 텍스트를 보낸다.
	public void SendTextToDB()
	{
		UserInfo.userComment = m_labelTxt.text;
		SendDBConnect();
		m_pbool.bValue = false;
		AdLoadWait.Instance.Wait(null, m_pbool);
	}

	// 그리고 DB에 전송
	private void SendDBConnect()
	{
		// Spaces are sent as percent signs, which is why NoLine removes any typed percent sign; "a
		// b" is sent as "a%b".
		string strbuff = UserInfo.userComment.Replace(space, lockChr);
		DBManager.Instance.UpdateTalk(UserInfo.socialD, strbuff);
		DBManager.Instance.WaitCallBackFnc = SendDBCallBack;
	}

	private void SendDBCallBack(bool bSuccess, string msg)
	{
		// Set true on both success and failure, so the wait ends either way.
		m_pbool.bValue = true;
	}
}
