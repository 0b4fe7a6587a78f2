/*
 * Level block that toggles an object each time m_time passes 1, playing audio when the object
 * turns on and stopping it when it turns off.
 */
using UnityEngine;

public class ForestLevel06 : LevelBlock 
{
	[SerializeField] private GameObject m_eletronicObj;
	
	private float m_time;
	private bool m_bActive;
	private float addSpeed = 0.5f;

	protected override void AwakeInit ()
	{
		// Scales the toggle rate by MoveSpeed: with MoveSpeed 2, addSpeed becomes 1 and a toggle
		// comes roughly once a second.
		addSpeed *= MoveSpeed;
	}
	
	protected override void StartInit ()
	{
		m_time = 0f;
		m_bActive = true;
		m_eletronicObj.SetActive(m_bActive);
	}
	
	protected override void MoveUpdate ()
	{
		m_time += Time.deltaTime * addSpeed;
		if( m_time > 1f )
		{
			m_bActive = !m_bActive;
			m_eletronicObj.SetActive(m_bActive);
			if( m_bActive )
				AudioPlay();
			else
				AudioStop();
			m_time = 0f;
		}
	}
}
