/*
 * Gives obstacle code a reference to the ForestLevel08 block it belongs to.
 */
using UnityEngine;

public class ForestLevel08Model : ForestObstacleModel 
{
	[SerializeField]	ForestLevel08 m_level08;

	public ForestLevel08 Level08 { get { return m_level08; } }

}
