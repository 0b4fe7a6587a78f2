/*
 * Plain data holder with two public, unencoded integers: m_life and m_comeInLevel.
 */
using UnityEngine;

public class EnemyData{
	public int m_life;
	public int m_comeInLevel;
}
