/*
 * Each frame, shows the game state and a player manager's state on a label.
 */
using UnityEngine;

public class TestDebug : MonoBehaviour 
{
	[SerializeField]
	private UILabel m_label;

	[SerializeField]
	private PlayerManager mmm;

	private void Update()
	{
		m_label.text = GameManager.Instance.GameState.ToString() + " : " + mmm.State.ToString();
	}
}
