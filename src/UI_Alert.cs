/*
 * Error popup: opening shows it with the open animation, closing plays the end animation, and
 * UnView hides it.
 */
using UnityEngine;

public class UI_Alert : UI_popupInterface
{
	[SerializeField] private UILabel m_errorLabel;

	public string AlertText { set { m_errorLabel.text = value; } }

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
}
