/*
 * Timed buff that sets PlayInfo.MoneyMultiply to 2 while active and back to 1 when it ends. Update
 * drives the countdown through the DelayFnc delegate, which Active and InActive swap between the
 * countdown and an empty method.
 */
using UnityEngine;
public class BuffMoney : BuffInterface {
	
	
	[SerializeField]
	private BuffUIElemnet m_buffUI;
	[SerializeField]
	private float buffTime =1.0f; 
	private float m_divBuffTime;
	
	private delegate void FncPointer();
	private FncPointer DelayFnc;
	
	private float m_time;
	
	void Start()
	{
		DelayFnc= P_VoidFnc;
		
		// Sets the default fill scale for the unmultiplied duration. Active replaces it whenever
		// it sets a longer timer.
		m_divBuffTime= 1.0f / buffTime;
	}
	
	void Update()
	{
		DelayFnc();
	}
	
	void P_VoidFnc()
	{
		
	}
	
	void P_TimeDiscount()
	{
		m_time -= Time.deltaTime;
		if(m_time<0.0f) 
		{
			InActive();
			// Clamped after InActive so the last fill update draws an empty bar rather than a
			// negative one.
			m_time=0.0f;
		}
		m_buffUI.FillUpdate(m_time*m_divBuffTime);
	}
	
	public override void Active(float multiply)
	{
		if(!m_isActive) 
		{
			PlayInfo.MoneyMultiply = 2;
			m_isActive =true;
			DelayFnc=P_TimeDiscount;
			EnableParticle();
			m_buffUI.In();
			
		}
		
		float buffTimel=buffTime*multiply;
		if(m_time <buffTimel)
		{
			m_divBuffTime=1.0f/buffTimel;
			m_time =buffTimel;
		}
	}
	
	public override void InActive()
	{
		if(m_isActive)
		{
			PlayInfo.MoneyMultiply = 1;
			m_isActive =false;
			DelayFnc=P_VoidFnc;
			DisableParticle();
			m_buffUI.Out();
		}
	}
	
	public override void EnableParticle()
	{
		for(int i=0;i<m_particleLenght;i++)
		{
			m_particle[i].Stop();
			m_particle[i].Play();
			m_particle[i].enableEmission = true;
		}
	}
	public override void DisableParticle()
	{
		for(int i=0;i<m_particleLenght;i++)
		{
			m_particle[i].enableEmission = false;
		}
	}
}
