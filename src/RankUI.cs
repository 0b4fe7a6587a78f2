/*
 * Keeps a name label level with a world position, projecting it through the main camera to screen
 * space and back through the UI camera each LateUpdate. Init must run first to supply cameras,
 * parent and target. Below local y -900 the label drops its rank from RankViewMgr's list and
 * destroys itself.
 */
using UnityEngine;

/// <summary>
/// 이하권 UI
/// </summary>
public class RankUI : MonoBehaviour
{
	Camera				m_mainCamera;
	Camera				m_uiCamera;
	[SerializeField]
	UILabel				m_name;
	
	int					m_rank;
	Transform			m_myTrs;
	Vector3				m_targetPos;
	
	bool				m_isInit;
	
	public int Rank
	{
		set
		{
			m_rank = value;
		}
	}
	
	public void DestroyThis()
	{
		Destroy(gameObject);
	}
	
	void LateUpdate()
	{
		if(m_isInit)
		{
			SetPosition();
			if (m_myTrs.localPosition.y < -900)
			{
				RankViewMgr.Instance.m_creatRankUI.Remove(m_rank);
				Destroy(gameObject);
			}
		}
	}
	
	public void Init(Transform parent, Vector3 targetPos, Camera main, Camera ui)
	{
		m_mainCamera = main;
		m_uiCamera = ui;
		
		m_myTrs = transform;
		m_myTrs.parent = parent;
		m_targetPos = targetPos;
		m_isInit = true;
	}
	
	/// <summary>
	/// 플레이어 위치에 따른 UI위치를 갱신한다.
	/// </summary>
	public void SetPosition()
	{
		Vector3 pos = m_mainCamera.WorldToScreenPoint(m_targetPos);
		Vector3 worldPos = m_uiCamera.ScreenToWorldPoint(pos);
		m_myTrs.position = worldPos;
		Vector3 localPosition = m_myTrs.localPosition;
		// Only the projected y survives; x and z are pinned in the parent's space.
		localPosition.x = 174;
		localPosition.z = 0;
		m_myTrs.localPosition = localPosition;
		m_myTrs.localRotation = Quaternion.identity;
		m_myTrs.localScale = Vector3.one;		
	}
	
	public void SetName(string name)
	{
		m_name.text = name;
	}
}
