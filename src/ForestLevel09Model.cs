/*
 * Spins its transform about Z at m_actSpeed degrees per second, and ForestLevel09 scales that
 * speed at start.
 */
using UnityEngine;

public class ForestLevel09Model : ForestObstacleModel 
{
	[SerializeField]	Transform m_myTrs;
	public float m_actSpeed = 50f;
	
	private void Update()
	{
		m_myTrs.Rotate(Vector3.forward, Time.deltaTime * m_actSpeed);
	}
}
