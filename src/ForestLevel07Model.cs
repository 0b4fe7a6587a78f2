/*
 * Exposes one part's collider so ForestLevel07 can switch it on and off.
 */
using UnityEngine;

public class ForestLevel07Model : ForestObstacleModel 
{
	[SerializeField]	Collider2D m_collider;

	public Collider2D ThisCollider { get { return m_collider; } }

}
