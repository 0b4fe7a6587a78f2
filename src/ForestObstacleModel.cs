/*
 * Base for obstacle parts, holding their level block; Stop halts that block's movement.
 */
using UnityEngine;

public class ForestObstacleModel : MonoBehaviour 
{
	[SerializeField]	protected LevelBlock m_levelBlock;

	public void Stop() {	m_levelBlock.StopMove(); }
}
