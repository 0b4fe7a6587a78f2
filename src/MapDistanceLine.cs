/*
 * Labels a distance line with the level number, so 12 shows "Level 12".
 */
using UnityEngine;

public class MapDistanceLine : MonoBehaviour 
{
	const string levelStr = "Level ";
	[SerializeField]	TextMesh m_text;
	
	public void SetValue(int distance)
	{
		m_text.text = levelStr + distance.ToString() ;
	}
}
