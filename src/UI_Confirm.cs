/*
 * Yes/no popup. Ok closes the current popup, runs the stored callback once and clears it, and
 * Cancle only closes.
 */
using UnityEngine;

public class UI_Confirm : UI_popupInterface
{
	[SerializeField] private UILabel m_comment;
	public delegate void FncPointer();
	private FncPointer m_okCallBack;

	public FncPointer OkCallBack { set { m_okCallBack = value; } }

	public override bool Enable()
	{
		m_object.SetActive(true);
		m_ani.Play("boardAnimation");
		return true;
	}

	public override void Disable()
	{
		m_ani.Play("boardEnd");
	}

	protected override void View() { }

	protected override void UnView()
	{
		m_object.SetActive(false);
	}

	public string Comment { set { m_comment.text = value; } }

	public void Ok()
	{
		UI_popupManager.Instance.ClosePopUP();
		if ((null != m_okCallBack))
		{
			m_okCallBack();
		}
		// Clearing the callback keeps a later confirmation from running an old action when no new
		// callback is set.
		m_okCallBack = null;
	}

	public void Cancle()
	{
		UI_popupManager.Instance.ClosePopUP();
	}
}
