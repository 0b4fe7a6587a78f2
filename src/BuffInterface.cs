/*
 * Base class for buffs. Awake caches the particle count, stops each system and marks the buff
 * inactive, then calls AwakeInit so subclasses can add setup without replacing Awake. The
 * activation and particle methods here are empty.
 */
using UnityEngine;

public class BuffInterface : MonoBehaviour 
{
	[SerializeField]	protected ParticleSystem[] m_particle;
	protected int m_particleLenght;
	protected bool m_isActive;

	public bool IsActive { get { return m_isActive; } }

	protected void Awake()
	{
		m_isActive = false;
		m_particleLenght = m_particle.Length;
		for (int i = 0; i < m_particleLenght ; ++i )
		{
			m_particle[i].Stop();
		}
		
		AwakeInit();
	}
	
	protected virtual void AwakeInit(){	}
	
	
	public virtual void Active(float multiply){	}
	public virtual void InActive(){	}
	public virtual void EnableParticle(){	}
	public virtual void DisableParticle() {	}
}
