/*
 * Switches the player's sprite sheet between idle, run and die textures. InitAniTexture loads the
 * three textures from Resources by appending a suffix to a base path, then shows the idle texture.
 * Each SetAni call swaps the texture and restarts at frame 0 only when the state changes, so
 * calling it every frame does not restart the animation.
 */
using UnityEngine;

public class PlayerAni : MonoBehaviour
{
	public enum STATE
	{
		IDLE=0,
		MOVE=1,
		DIE=2,

		COUNT=3
	}

	private const string idleStr = "idle";
	private const string runStr = "run";
	private const string dieStr = "die";

	private const int aniLength = 3;

	[SerializeField]
	private TextureSprite m_sprite;	

	public Texture2D[] m_aniTexture;

	private STATE m_currState;

	public void InitAniTexture(string defaultPath)
	{
		if(m_aniTexture==null)
		{
			m_aniTexture= new Texture2D[aniLength];
		}else if(m_aniTexture.Length != aniLength)
		{
			m_aniTexture= new Texture2D[aniLength];
		}
		m_aniTexture[(int)STATE.IDLE] = (Texture2D)Resources.Load(defaultPath+idleStr);
		m_aniTexture[(int)STATE.MOVE] = (Texture2D)Resources.Load(defaultPath+runStr);
		m_aniTexture[(int)STATE.DIE] = (Texture2D)Resources.Load(defaultPath+dieStr);
		m_sprite.SetMainTexture(m_aniTexture[(int)STATE.IDLE]);
	}

	void Start()
	{
		m_sprite.Loop = true;
		m_sprite.AniStateLength = 1;
		m_sprite.Init(0.5f);
		m_sprite.AniPlay(0);
		// COUNT matches no real state, so the first SetAni call always applies.
		m_currState = STATE.COUNT;
	}

	public void SetAniIdle()
	{
		if(m_currState != STATE.IDLE)
		{
			m_sprite.SetMainTexture(m_aniTexture[(int)STATE.IDLE]);
			m_sprite.AniPlay(0);
			m_sprite.Loop = true;
			m_currState = STATE.IDLE;
		}
	}

	public void SetAniMove()
	{
		if(m_currState != STATE.MOVE)
		{
			m_sprite.SetMainTexture(m_aniTexture[(int)STATE.MOVE]);
			m_sprite.AniPlay(0);
			m_sprite.Loop = true;
			m_currState = STATE.MOVE;
		}
	}

	public void SetAniDie()
	{
		if(m_currState != STATE.DIE)
		{
			m_sprite.SetMainTexture(m_aniTexture[(int)STATE.DIE]);
			m_sprite.AniPlay(0);
			m_sprite.Loop = false;
			m_currState =STATE.DIE;
		}
	}

}
