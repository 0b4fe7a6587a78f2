/*
 * Shows the play button when logged in or on the main screen, and hides it and the title during
 * character select.
 */
using UnityEngine;

public class UI_Menu_Center : MonoBehaviour
{
	[SerializeField] private GameObject m_gamePlay = null;
	[SerializeField] private GameObject m_title = null;

	public void LogInState()
	{
		m_gamePlay.SetActive(true);
	}

	public void LogOutState()
	{
		m_gamePlay.SetActive(false);
	}

	public void ChacterSelect()
	{
		m_gamePlay.SetActive(false);
		m_title.SetActive(false);
	}

	public void MainButton()
	{
		m_gamePlay.SetActive(true);
		m_title.SetActive(true);
	}
}
