/*
 * Shows the captured frame on a UI texture that flies from a world target's on-screen spot back to
 * its resting place while shrinking, then reveals the share button. Enable projects the target
 * through the main camera to screen space, and back through the UI camera to world space. It then
 * points the per-frame delegate at the lerp, which points it back at the no-op when done. Disable
 * stops the animation and hides both objects.
 */
using UnityEngine;

public class FinishCapture : MonoBehaviour {

	//==================================================

	private	delegate void FncPointer();

	//==================================================
	[SerializeField]
	private Camera		m_mainCmr;

	[SerializeField]
	private Camera		m_uiCmr;

	[SerializeField]
	private Transform	m_targetTrs;

	[SerializeField]
	private GameObject	m_myObj;

	[SerializeField]
	private UITexture m_tex;

	[SerializeField]
	private GameObject m_shareObj;


	//==================================================

	private Transform	m_myTrs;

	/// <summary>
	/// Resting position taken in Awake; every fly-in ends here.
	/// </summary>
	private Vector2		m_defulatWPos;
	private Vector2		m_startWPos;
	private Vector2 	m_startScale;

	private float		m_time;

	//==================================================

	private FncPointer	PosLerpFnc;

	//======================================================================

	private void Awake()
	{
		m_myTrs	= transform;

		m_defulatWPos	= m_myTrs.position;

		m_startScale	= new Vector2(1.2f, 1.2f);

		PosLerpFnc		= P_VoidFnc;

		m_shareObj.SetActive( false );		
	}

	private void Update()
	{
		PosLerpFnc();
	}

	//======================================================================

	private void P_VoidFnc()
	{
	}

	//======================================================================


	//======================================================================

	private void P_LerpPos()
	{
		// Doubling the delta makes the move last about half a second, and Lerp clamps t at 1. For
		// example, at m_time 0.25 the scale is 1.2 + (1 - 1.2) * 0.25 = 1.15.
		m_time	+= Time.deltaTime * 2;

		m_myTrs.position	= Vector2.Lerp( m_startWPos, m_defulatWPos, m_time );
		m_myTrs.localScale	= Vector2.Lerp( m_startScale, Vector2.one, m_time );

		if( m_time > 1.0f ){

			PosLerpFnc		= P_VoidFnc;

			m_shareObj.SetActive( true );

		}
	}

	public void Enable()
	{
		Vector3 pos = m_mainCmr.WorldToScreenPoint( m_targetTrs.position );

		m_startWPos = m_uiCmr.ScreenToWorldPoint( pos );

		m_myObj.SetActive( true );

		m_time			= 0.0f;
		PosLerpFnc		= P_LerpPos;

		m_tex.mainTexture = CaptureMgr.Instance.m_captureTex;
	}

	public void Disable()
	{
		PosLerpFnc		= P_VoidFnc;

		m_myObj.SetActive( false );

		m_shareObj.SetActive( false );
	}

	//======================================================================

	public void ClickShare()
	{
		CaptureMgr.Instance.SaveTexture();

		UnityToAndroid.getInst().ShareScreenShotActivate();
	}
}
