/*
 * Runs a timed boost buff. Active doubles the player's boost through PlayerBoostMgr, shows the
 * particles and UI, and points DelayFnc at a countdown of m_time. When the countdown drops below
 * zero, InActive restores the normal multiplier. ParticleOnlyView plays only the particles for a
 * given time, using the second delegate.
 */
using UnityEngine;

public class BuffBoost : BuffInterface
{
	
	
	private delegate void FncPointer();
	
	[SerializeField]	float buffTime = 1f;
	[SerializeField]	BuffUIElemnet m_buffUI;
	
	private float m_divBuffTime;
	
	

	private FncPointer DelayFnc;
	private FncPointer ParticleView;
	private float m_time;
	private bool m_particleOn;
	
	private void Start()
	{
		DelayFnc = new FncPointer(P_VoidFnc);
		ParticleView = new FncPointer(P_VoidFnc);
		
		m_particleOn = false;
	}
	
	private void Update()
	{
		DelayFnc();
		ParticleView();
	}
	
	

	
	private void P_VoidFnc() {}
	
	private void P_TimeDiscount()
	{
		m_time -= Time.deltaTime;
		if( m_time < 0f )
		{
			InActive();
			m_time = 0f;
		}
		
		// Remaining fraction for the UI fill: with actTime 4 and 1 s left this is 0.25.
		m_buffUI.FillUpdate(m_time * m_divBuffTime);
		
	}
	
	public override void Active(float multiply)
	{
		if( !m_isActive )
		{
			// The boost call runs only on the first activation, so repeated Active calls do not
			// stack it.
			PlayerBoostMgr.Instance.TwiceBoost();
			m_isActive = true;
			DelayFnc = new FncPointer(P_TimeDiscount);
			EnableParticle();
			
			m_buffUI.In();
			ParticleView = new FncPointer(P_VoidFnc);
		}
		
		// Reactivation can only extend the time: if 3 s remain and a 2 s activation arrives, both
		// m_time and the fill scale stay unchanged.
		float actTime = buffTime * multiply;
		if( m_time < actTime )
		{
			m_divBuffTime = 1 / actTime;
			m_time = actTime;
		}
	}
	
	public override void InActive()
	{
		if( m_isActive )
		{
			PlayerBoostMgr.Instance.NomalBoostMulty();
			m_isActive = false;
			DelayFnc = new FncPointer(P_VoidFnc);
			DisableParticle();
			m_buffUI.Out();
		}
	}
	
	public override void EnableParticle()
	{
		for( int i = 0 ; i < m_particleLenght ; ++i )
		{
			// Stopping before Play restarts each system from its beginning.
			m_particle[i].Stop();
			m_particle[i].Play();
			m_particle[i].enableEmission = true;
		}
		
		m_particleOn = true;
	}
	
	public override void DisableParticle()
	{
		for( int i = 0 ; i < m_particleLenght ; ++i )
		{
			m_particle[i].Stop();
			m_particle[i].enableEmission = false;
		}
		m_particleOn = false;
	}
	
	public void ParticleOnlyView(float time)
	{
		// Ignored while the particles are already on, which includes the whole time the buff is
		// active.
		if( !m_particleOn )
		{
			m_time = time;
			ParticleView = new FncPointer(P_ParticleTime);
			EnableParticle();
		}
	}
	
	private void P_ParticleTime()
	{
		m_time -= Time.deltaTime;
		
		if( m_time < 0f )
		{
			ParticleView = new FncPointer(P_VoidFnc);
			DisableParticle();
		}
	}
	
}
