/*
 * Popup base: an Enable result of false tells the manager the popup did not open.
 */
using UnityEngine;

public class UI_popupInterface : MonoBehaviour
{
	[SerializeField] protected GameObject m_object;
	[SerializeField] protected Animation m_ani;

	public virtual bool Enable()
	{
		return true;
	}

	public virtual void Disable()
	{
	}

	protected virtual void View()
	{
	}

	protected virtual void UnView()
	{
	}
}
