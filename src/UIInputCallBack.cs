/*
 * When OnUpdate is invoked, it sends the user comment to the database.
 */
using UnityEngine;

public class UIInputCallBack : MonoBehaviour
{
	[SerializeField] private UI_userCommnet m_userCommnet = null;

	void OnUpdate()
	{
		m_userCommnet.SendTextToDB();
	}
}
