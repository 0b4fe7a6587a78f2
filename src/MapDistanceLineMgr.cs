/*
 * Keeps a rolling set of level-marker lines under this transform. CreateLine instantiates one at a
 * local height with its label, destroying the oldest first once eleven exist. Init creates the
 * queue on its first call and destroys every held line on later calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapDistanceLineMgr : MonoBehaviour 
{
	const int MAX_VIEW = 11;
	[SerializeField]	GameObject m_linePrefab;
	Transform m_myTrs;

	private Queue<GameObject> m_lineList;
	
	void Awake()
	{
		// Init runs from Awake, so the queue exists before any CreateLine call.
		m_myTrs = transform;
		Init();
	}
	
	public void Init()
	{
		if (null == m_lineList)
		{
			m_lineList = new Queue<GameObject>();
		}
		else
		{
			while (m_lineList.Count != 0)
			{
				Destroy(m_lineList.Dequeue());
			}
		}
	}
	
	public void CreateLine(float height, int viewLevel)
	{
		GameObject newLineObj = (GameObject)Instantiate(m_linePrefab);
		Transform newTrs = newLineObj.transform;
		MapDistanceLine newLine = newLineObj.GetComponent<MapDistanceLine>();
		
		newTrs.parent = m_myTrs;
		newTrs.localPosition = new Vector3(0f, height, 0f);
		newLine.SetValue(viewLevel);
		
		// Removing one before adding keeps the count at MAX_VIEW, so the twelfth line removes the
		// first.
		if (m_lineList.Count == MAX_VIEW)
		{
			Destroy(m_lineList.Dequeue());
		}
		m_lineList.Enqueue(newLineObj);
	}
}
