/*
 * Timed buff that enables the player's item helper while it lasts. Update runs whatever DelayFnc
 * holds: an empty method while idle, or the countdown after Active swaps it in. InActive swaps the
 * empty method back.
 */
using UnityEngine;

public class BuffMagnet : BuffInterface 
{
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
			m_time=0.0f;
		}
		// The fill is remaining time over full time. For example, buffTime 1 with multiply 2 gives
		// 2 s, so 0.5 s later the bar reads 1.5 × 0.5 = 0.75.
		m_buffUI.FillUpdate(m_time*m_divBuffTime);
	}

	public override void Active(float multiply)
	{
		if(!m_isActive) 
		{
			PlayerManager.Instance.EnableItemHelper(); 
			m_isActive =true;
			DelayFnc=P_TimeDiscount;
			EnableParticle();
			m_buffUI.In();
		}
		float buffTimel=buffTime*multiply;
		// A repeat pickup only lengthens the timer and never shortens what is left.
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
			PlayerManager.Instance.DisableItemHelper();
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
