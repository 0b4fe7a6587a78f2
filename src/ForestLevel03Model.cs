/*
 * Obstacle part that switches between two sprite states. State 0 enables the collider and plays
 * the particle, and state 1 disables the collider and stops it. Init runs once, from Awake or the
 * first SetActive, guarded by IsInit.
 */
using UnityEngine;

public class ForestLevel03Model : ForestObstacleModel 
{
	[SerializeField]	TextureSprite m_ani;
	[SerializeField]	Collider2D m_collider;
	[SerializeField]	ParticleSystem m_particle;
	
	private void Awake()
	{
		if (!m_ani.IsInit)
		{
			Init();
		}
	}
	
	void Init()
	{
		m_ani.Loop = false;
		m_ani.AniStateLength = 2;
		m_ani.Init(0.2f);
		m_ani.ViewFrame(0, 0);
		m_collider.enabled = false;
	}
	
	public void SetActive(bool bActive)
	{
		if (!m_ani.IsInit)
		{
			Init();
		}
		
		// true selects animation state 0 and false selects state 1.
		int state = bActive ? 0 : 1;
		m_ani.AniPlay(state);
		m_collider.enabled = bActive;
		if( state == 0 ){
			m_particle.Play();
		} else {
			m_particle.Stop ();
		}
	}
}
