/*
 * Plain data holder carrying one public integer hit-point value, stored unencoded.
 */
using UnityEngine;

public class BossData
{
    public int m_hp;
}
