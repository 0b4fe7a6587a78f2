/*
 * AniFinish stops the ForestLevel09 block's audio, ending the sound that each of its turns starts.
 */
using UnityEngine;

public class Level9Helper : MonoBehaviour 
{
	[SerializeField]	ForestLevel09 m_level09;
	
	public void AniFinish()
	{
		m_level09.AudioStop();		
	}
	
}
