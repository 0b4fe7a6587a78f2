/*
 * Timed obstacle. StartTimeLife starts a countdown whose length depends on speed, and each frame
 * the player fades by the fraction of time left. Reaching zero ends the game. ExitObstacle stops
 * the countdown and restores full visibility.
 */
using UnityEngine;

public class ForestLevel08 : LevelBlock 
{

	private delegate void FncPointer();
	
	const float minGage = 5f;
	const float maxGage = 10f;
	private float m_defulatGage;
	private float m_divDefulatGage;
	private float m_lifeGage;
	
	private FncPointer LifeFnc;
	
	protected override void AwakeInit ()
	{
		LifeFnc = new FncPointer(P_VoidFnc);
	}

	protected override void StartInit ()
	{
		// The revision value picks a point from maxGage (at 0) to minGage (at 1): 0 gives 10 s,
		// 0.5 gives 7.5 s and 1 gives 5 s.
		m_defulatGage = Mathf.Lerp(maxGage, minGage, FncOp.GetRevisionValue(MinSpeed, MaxSpeed, 0f, 1f, MoveSpeed));
		m_divDefulatGage = 1f / m_defulatGage;
	}

	protected override void MoveUpdate ()
	{
		LifeFnc();
	}

	public void StartTimeLife()
	{
		m_lifeGage = m_defulatGage;
		LifeFnc = new FncPointer(P_DiscountLife);
	}

	public void ExitObstacle()
	{
		LifeFnc = new FncPointer(P_VoidFnc);
		PlayerManager.Instance.CharacterDisappear(1f);
	}


	private void P_VoidFnc() {}
	private void P_DiscountLife()
	{
		m_lifeGage -= Time.deltaTime;
		if( m_lifeGage < 0 )
		{
			m_lifeGage = 0;
			// Swapping the delegate after GameOver stops the countdown, but the call below still
			// runs once with 0.
			PlayerManager.Instance.GameOver(null, false);
			LifeFnc = new FncPointer(P_VoidFnc);
		}

		// Fraction of time left: with a default of 8 s and 2 s remaining this is 0.25.
		PlayerManager.Instance.CharacterDisappear( m_lifeGage * m_divDefulatGage );
	}

	public override void SetAudioClip (AudioClip clip)
	{
		m_AudioSource.clip = clip;
		// The assigned clip starts playing immediately.
		AudioPlay();
	}
}
