/*
 * Holds one bool in a class instance, so every holder of the reference sees the same value.
 */
using UnityEngine;

public class PBool
{
	public bool bValue;
}
