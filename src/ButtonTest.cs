/*
 * Logs a fixed debug message from each of three handlers.
 */
using UnityEngine;

public class ButtonTest : MonoBehaviour {

	public void Click2()
	{
		Debug.Log("CCCCCCCCCCCC");
	}

	public void Click()
	{
		Debug.Log("aaa");
	}

	public void BBB()
	{
		Debug.Log("bbbbbbbbb");
	}
}
