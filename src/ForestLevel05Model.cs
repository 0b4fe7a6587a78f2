/*
 * Bomb obstacle. Init hides it and turns collision off, and Play shows it and runs its animation.
 * Explosion starts a coroutine that waits m_waitTime seconds, then Bomb hides the renderer,
 * enables the collider, spawns the explosion prefab at this transform and starts the level block
 * moving after 0.3 s.
 */
using UnityEngine;
using System.Collections;

public class ForestLevel05Model : ForestObstacleModel 
{
	/// <summary>
	/// StartCoroutine looks the coroutine up by this string, so it must match the WaitBomb method
	/// name.
	/// </summary>
	const string CouroutinFncStr = "WaitBomb";
	[SerializeField]	GameObject m_explosionPrefab;
	[SerializeField]	Renderer m_renderer;
	[SerializeField]	Collider2D m_collider;
	[SerializeField]	Transform m_myTrs;
	[SerializeField]	Animation m_animation;
	[SerializeField]	ForestLevel05 m_parent;

	private float m_waitTime;

	/// <summary>
	/// Set this before Explosion, because the wait length is taken when the coroutine starts.
	/// </summary>
	public float WaitTime { set { m_waitTime = value;  } }

	public void Init()
	{
		m_renderer.enabled = false;
		m_collider.enabled = false;
	}
	
	public void Play()
	{
		m_renderer.enabled = true;
		m_animation.Play();
	}
	
	
	public void Explosion()
	{
		StartCoroutine(CouroutinFncStr);
	}
	
	IEnumerator WaitBomb()
	{
		yield return new WaitForSeconds(m_waitTime);
		Bomb();
	}

	void Bomb()
	{
		m_parent.AudioPlay();
		m_renderer.enabled = false;
		m_collider.enabled = true;
		Instantiate(m_explosionPrefab, m_myTrs.position, m_myTrs.rotation);
		m_levelBlock.MoveStart(0.3f);
	}
}
