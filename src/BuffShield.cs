/*
 * Shield buff that lasts until InActive is called rather than running on a timer. Active shows the
 * shield object and starts it spinning by pointing RotateFnc at P_Rotate, which Update calls each
 * frame. InActive hides the shield, stops the looping particles and plays the separate end
 * particles once.
 */
using UnityEngine;

public class BuffShield : BuffInterface 
{

	[SerializeField]
	protected UnityEngine.ParticleSystem[] m_particleEnd;
	private int m_endLenght;
	[SerializeField]
	private BuffUIElemnet m_buffUI;
	[SerializeField]
	private GameObject m_shieldObj;
	[SerializeField]
	private Transform m_shieldTrs;

	private delegate void FncPointer();
	private FncPointer RotateFnc;

	[SerializeField]
	private float m_rotSpeed=300.0f;

	void Start()
	{
		RotateFnc = P_VoidFnc;
		m_shieldObj.SetActive(false);
	}

	void Update()
	{
		RotateFnc();
	}

	void P_VoidFnc()
	{

	}

	void P_Rotate()
	{
		// Rotates m_rotSpeed degrees per second about the local up axis; for example, 300 × 1/60
		// gives 5 degrees per frame at 60 fps.
		m_shieldTrs.Rotate(Vector3.up, Time.deltaTime *m_rotSpeed);
	}

	protected override void AwakeInit()
	{

		// End effects start out stopped and are only played from InActive.
		m_endLenght = m_particleEnd.Length;
		for(int i=0;i<m_endLenght;i++)
		{
			m_particleEnd[i].Stop();
		}
	}

	public override void Active(float multiply)
	{
		if(!m_isActive) 
		{
			PlayerManager.Instance.Shield(); 
			m_isActive =true;
			// Each activation starts the spin from the same orientation.
			m_shieldTrs.localRotation = Quaternion.identity;
			RotateFnc= P_Rotate;
			m_shieldObj.SetActive(true);
			EnableParticle();
			m_buffUI.In();
		}
	}

	public override void InActive()
	{
		if(m_isActive)
		{
			m_isActive =false;
			RotateFnc= P_VoidFnc;
			m_shieldObj.SetActive(false);
			DisableParticle();
			for(int i=0;i<m_endLenght;i++)
			{
				m_particleEnd[i].Stop();
				m_particleEnd[i].Play();
			}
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
			m_particle[i].Stop();
		}
	}
}
