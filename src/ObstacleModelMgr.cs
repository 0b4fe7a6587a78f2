/*
 * A single Stop call halts the owning level block and switches its animation to attack.
 */
using UnityEngine;

public class ObstacleModelMgr : MonoBehaviour 
{
	[SerializeField]	LevelBlock m_levelBlock;
	[SerializeField]	ObstacleAniCtrl m_ani;
	
	public void Stop()
	{
		m_levelBlock.StopMove();
		m_ani.SetAniAttack();
	}
}
