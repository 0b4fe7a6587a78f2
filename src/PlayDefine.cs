/*
 * Holds two compile-time constants: an integer gold amount and a float multiplier.
 */
using UnityEngine;

public class PlayDefine {

	public const int ContinueGold = 500;
	public const float ContinueMulty = 2.0f;
}
