/*
 * Rotating obstacle. Every m_checkTime seconds the first model transform turns 45 degrees, with
 * audio and an animation. Each model also spins continuously at a speed that StartInit scales by
 * MoveSpeed.
 */
using UnityEngine;

public class ForestLevel09 : LevelBlock 
{
	[SerializeField]	ForestLevel09Model[] m_models; 
	[SerializeField]	Animation m_ani;
	float m_checkTime;
	float m_progressTime;
	
	protected override void AwakeInit ()
	{
	}
	
	protected override void StartInit ()
	{
		m_progressTime = 0f;
		
		// Simplifies to MaxSpeed * 0.8 / MoveSpeed: with MaxSpeed 10 and MoveSpeed 4 this gives 2
		// s between turns.
		m_checkTime = 1 / (MoveSpeed * (1 / (MaxSpeed * 0.8f)));
		
		for( int i = 0 ; i < m_models.Length ; ++i )
		{
			m_models[i].m_actSpeed = m_models[i].m_actSpeed * MoveSpeed;
		}
	}
	
	protected override void MoveUpdate ()
	{
		m_progressTime += Time.deltaTime;
		if( m_progressTime > m_checkTime )
		{
			// Subtracting instead of zeroing keeps the leftover time, so the turn intervals do not
			// drift.
			m_progressTime -= m_checkTime;
			Rotate();
		}
	}
	
	void Rotate()
	{
		AudioPlay();
		m_ani.Play();
		m_modelTrs[0].Rotate(Vector3.forward, 45f);
	}
}
