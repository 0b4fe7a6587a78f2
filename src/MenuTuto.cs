/*
 * Stretches the tutorial background to the screen aspect and destroys itself on request.
 */
using UnityEngine;

public class MenuTuto : MonoBehaviour 
{
	[SerializeField]
	private UITexture 	m_mainBack;

	void Awake()
	{
		float curScreenRatio = (float)Screen.width / (float)Screen.height;
		
		m_mainBack.width	=  Mathf.FloorToInt(1280*curScreenRatio + 0.5f);
	}

	public void DestoryThis()
	{
		Destroy( this.gameObject );
	}
}
