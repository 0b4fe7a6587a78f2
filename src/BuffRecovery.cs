/*
 * One-shot buff: each Active restores life through PlayInfo, pushes the new life value to the UI
 * and replays its particles, with no timer.
 */
using UnityEngine;
public class BuffRecovery : BuffInterface {
	
	public override void Active(float multiply)
	{
		// 작동 한번 하고 끝남.
		PlayInfo.RecoveryLife();
		UIManager.Instance.SetLife(PlayInfo.UserLife);
		EnableParticle();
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
	
}
