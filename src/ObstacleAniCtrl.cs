/*
 * Switches one sprite between a looping move texture and a non-looping attack texture, chosen by
 * enum index. A switch is skipped when that state is already current.
 */
using UnityEngine;

public class ObstacleAniCtrl : MonoBehaviour 
{
	private enum STATE{ MOVE, ATTACK, COUNT, }

	[SerializeField]	TextureSprite m_sprite;
	/// <summary>
	/// Index 0 holds the move texture and index 1 the attack texture, matching the STATE order.
	/// </summary>
	[SerializeField]	Texture2D[] m_aniTexture;
	private STATE m_currState;
	
	void Start()
	{
		m_sprite.Loop = true;
		m_sprite.AniStateLength = 1;
		m_sprite.Init(0.5f);
		// COUNT is not a playable state, so starting there lets SetAniMove's guard pass and apply
		// the move texture.
		m_currState = STATE.COUNT;
		SetAniMove();
	}
	
	public void SetAniMove()
	{
		if( m_currState != STATE.MOVE)
		{
			m_sprite.SetMainTexture(m_aniTexture[(int)STATE.MOVE]);
			m_sprite.AniPlay(0);
			m_sprite.Loop = true;
			m_currState = STATE.MOVE;
		}
	}
	
	public void SetAniAttack()
	{
		if( m_currState != STATE.ATTACK )
		{
			m_sprite.SetMainTexture(m_aniTexture[(int)STATE.ATTACK]);
			m_sprite.AniPlay(0);
			m_sprite.Loop = false;
			m_currState = STATE.ATTACK;
		}
	}
}
