/*
 * Sequence obstacle of seven sprite parts. StartInit sets each sprite to one non-looping state
 * showing frame 0, with its collider off. Each MoveUpdate tick then turns on one part, playing its
 * animation and audio and enabling its collider. The tick after all seven are on stops and resets
 * every part and starts again from index 0. Sprite i and model i belong to the same part.
 */
using UnityEngine;

public class ForestLevel07 : LevelBlock
{
	/// <summary>
	/// Number of parts in the cycle, and the arrays are addressed 0 to 6 directly.
	/// </summary>
	const int max_length = 7;
	[SerializeField]	TextureSprite[] m_textureAni;
	[SerializeField]	ForestLevel07Model[] obstacleModel;

	private float m_time;
	private int m_currIdx;
	/// <summary>
	/// Tick rate before scaling. AwakeInit multiplies it by MoveSpeed, so with MoveSpeed 1 a part
	/// turns on every half second.
	/// </summary>
	private float addSpeed = 2f;


	protected override void AwakeInit ()
	{
		addSpeed *= MoveSpeed;
	}
	
	protected override void StartInit ()
	{
		m_textureAni[0].Loop = false;
		m_textureAni[0].AniStateLength = 1;
		m_textureAni[0].Init(0.3f);
		
		m_textureAni[1].Loop = false;
		m_textureAni[1].AniStateLength = 1;
		m_textureAni[1].Init(0.3f);
		
		m_textureAni[2].Loop = false;
		m_textureAni[2].AniStateLength = 1;
		m_textureAni[2].Init(0.3f);

		m_textureAni[3].Loop = false;
		m_textureAni[3].AniStateLength = 1;
		m_textureAni[3].Init(0.3f);
		
		m_textureAni[4].Loop = false;
		m_textureAni[4].AniStateLength = 1;
		m_textureAni[4].Init(0.3f);
		
		m_textureAni[5].Loop = false;
		m_textureAni[5].AniStateLength = 1;
		m_textureAni[5].Init(0.3f);
		
		m_textureAni[6].Loop = false;
		m_textureAni[6].AniStateLength = 1;
		m_textureAni[6].Init(0.3f);
		
		m_currIdx = 0;
		m_time = 0f;
		m_textureAni[0].ViewFrame(0,0);
		m_textureAni[1].ViewFrame(0,0);
		m_textureAni[2].ViewFrame(0,0);
		m_textureAni[3].ViewFrame(0,0);
		m_textureAni[4].ViewFrame(0,0);
		m_textureAni[5].ViewFrame(0,0);
		m_textureAni[6].ViewFrame(0,0);

		obstacleModel[0].ThisCollider.enabled = false;
		obstacleModel[1].ThisCollider.enabled = false;
		obstacleModel[2].ThisCollider.enabled = false;
		obstacleModel[3].ThisCollider.enabled = false;
		obstacleModel[4].ThisCollider.enabled = false;
		obstacleModel[5].ThisCollider.enabled = false;
		obstacleModel[6].ThisCollider.enabled = false;
	}
	
	protected override void MoveUpdate ()
	{
		// At addSpeed 2 and 60 fps, m_time passes 1 after about 31 frames.
		m_time += Time.deltaTime * addSpeed;
		if( m_time > 1f )
		{
			// m_currIdx reaches 7 only after the seventh part has turned on, so the reset takes a
			// tick of its own.
			if( m_currIdx == max_length )
			{
				m_textureAni[0].AniStop();
				m_textureAni[1].AniStop();
				m_textureAni[2].AniStop();
				m_textureAni[3].AniStop();
				m_textureAni[4].AniStop();
				m_textureAni[5].AniStop();
				m_textureAni[6].AniStop();
				m_textureAni[0].ViewFrame(0,0);
				m_textureAni[1].ViewFrame(0,0);
				m_textureAni[2].ViewFrame(0,0);
				m_textureAni[3].ViewFrame(0,0);
				m_textureAni[4].ViewFrame(0,0);
				m_textureAni[5].ViewFrame(0,0);
				m_textureAni[6].ViewFrame(0,0);

				obstacleModel[0].ThisCollider.enabled = false;
				obstacleModel[1].ThisCollider.enabled = false;
				obstacleModel[2].ThisCollider.enabled = false;
				obstacleModel[3].ThisCollider.enabled = false;
				obstacleModel[4].ThisCollider.enabled = false;
				obstacleModel[5].ThisCollider.enabled = false;
				obstacleModel[6].ThisCollider.enabled = false;

				// Zeroing m_time here means the first part of the next cycle waits a full tick.
				m_currIdx = 0;
				m_time = 0f;
			}
			else
			{
				AudioPlay();
				m_textureAni[m_currIdx].AniPlay(0);
				obstacleModel[m_currIdx].ThisCollider.enabled = true;
				// Incremented after use, so it always names the next part to turn on.
				m_currIdx++;
				m_time = 0f;
			}
		}
	}
}
