/*
 * Fits the background like the menu tutorial, and closing it fades the scene, then starts loading
 * and records first play.
 */
using UnityEngine;

public class PlayTuto : MonoBehaviour 
{
	[SerializeField]
	private UITexture m_mainBack;

	void Awake()
	{
		float curScreenRatio = (float)Screen.width / (float)Screen.height;

		// A 16:9 screen gives 1280 * 1.777... + 0.5, which floors to 2276.
		m_mainBack.width	=  Mathf.FloorToInt(1280*curScreenRatio + 0.5f);
	}

	public void DestoryThis()
	{
		Destroy( this.gameObject );

		SceneBlend.Instance.FadeIn ();

		SceneBlend.Instance.FinishCallBack = FadeFinish;
	}

	private void FadeFinish()
	{
		GameObject obj = GameObject.Find( "LoadingMgr" );

		LoadingMgr loadingMgr = obj.GetComponent<LoadingMgr> ();

		loadingMgr.LoadStart ();

		//처음 플레이 여부 DB업데이트 ( Play )
		DBManager.Instance.UpdateFirstPlay (UserInfo.socialD, 1);
	}
}
