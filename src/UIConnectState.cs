/*
 * Keeps a single connection-error board under the UI root and collects callbacks to run when it is
 * released. CreateError marks the state open, builds the board only if none was built since the
 * last Relese, and queues the callback. Relese runs every queued callback in order, clears the
 * list and marks the state closed.
 */
using UnityEngine;
using System.Collections.Generic;

public static class UIConnectState
{
	static public	bool					IsOpen{get{ return m_isOpen;} }

	public			delegate 				void FncPointer();

	//==================================================

	static private	bool					m_isOpen;

	static private GameObject 				m_prefab;

	static private bool						isCreate;

	static private List< FncPointer >		CallBackList;

	//==================================================

	static UIConnectState()
	{
		m_prefab	= (GameObject)Resources.Load("ConnectError");

		isCreate	= false;

		CallBackList	= new List<FncPointer>();
	}


	static public void CreateError( FncPointer callBack )
	{
		m_isOpen = true;

		if( isCreate == false ){

			GameObject CanvasObj = GameObject.Find("UI Root");

			GameObject	tempObj = (GameObject)GameObject.Instantiate(m_prefab);

			Transform	tempTrs = tempObj.transform;

			tempTrs.parent			= CanvasObj.transform;
			tempTrs.localPosition	= Vector3.zero;
			tempTrs.localRotation	= Quaternion.identity;
			tempTrs.localScale		= Vector3.one;

			isCreate = true;
		}

		// Added on every call, so a callback queued twice runs twice.
		CallBackList.Add( callBack );
	}

	static public void Relese()
	{
		isCreate	= false;

		for( int i=0;i<CallBackList.Count;++i ){

			CallBackList[i]();
		}

		CallBackList.Clear();

		m_isOpen	= false;
	}
}
