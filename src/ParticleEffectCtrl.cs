/*
 * Turns emission on or off for every cached particle system without stopping or restarting it. The
 * count is cached in Awake.
 */
using UnityEngine;

public class ParticleEffectCtrl : MonoBehaviour 
{
	[SerializeField]	ParticleSystem[] m_particle;
	int m_objLength;
	
	private void Awake()
	{
		m_objLength = m_particle.Length;
	}
	
	public void Enable()
	{
		for( int i = 0 ; i < m_objLength; ++i )
		{
			m_particle[i].enableEmission = true;
		}
	}
	
	public void Disable()
	{
		
		for( int i = 0 ; i < m_objLength; ++i )
		{
			m_particle[i].enableEmission = false;
		}
	}
}
