/*
 * Connection-error board that, while open, sweeps a slider back and forth and polls network status
 * every frame, playing its closing animation once connected. UnView destroys it and calls
 * UIConnectState.Relese so the queued callbacks run.
 */
using UnityEngine;

public class UIConnectError : MonoBehaviour 
{
	[SerializeField]
	private	UILabel 		m_msg;

	[SerializeField]
	private UISlider 		m_slider;

	[SerializeField]
	private UISprite 		m_sprite;

	[SerializeField]
	private Animation 		m_ani;

	private	float			m_time;

	/// <summary>
	/// True while the slider fills toward 1, false while it drains toward 0.
	/// </summary>
	private bool			m_chargeCheck = false;
	private float			m_speed		= 1.0f;

	//==================================================

	private void Start()
	{
		Debug.Log( "UIConnectError" );

		m_msg.text = "네트워크 연결을\n확인하세요";

		m_time		= 0.0f;

		m_chargeCheck 	= true;

		m_ani.Play("boardAnimation");
	}



	private void Update()
	{
		if( m_chargeCheck ){
			Up();
		}
		else{
			Down();
		}
		
		CheckNetWork();		
	}

	//==================================================

	private void View()
	{

	}

	private void UnView()
	{
		Destroy(gameObject);
        UIConnectState.Relese();
	}

	private void Close()
	{
		m_ani.Play("boardEnd");
	}

	//==================================================
	
	private void CheckNetWork()
	{
		if( UnityToAndroid.isNetworkConn == true ){

			Close();
		}
	}

	private void Up()
	{
		// Unscaled time keeps the sweep moving even when Time.timeScale is zero; at speed 1 each
		// sweep takes about one second.
		m_time	+= Time.unscaledDeltaTime * m_speed;

		if( m_time > 1.0f  ){

			m_sprite.invert = true;

			m_chargeCheck = false;

			m_time = 1.0f;

			


		}

		m_slider.value = m_time;
	}

	private void Down()
	{
		m_time	-= Time.unscaledDeltaTime * m_speed;

		if( m_time < 0.0f ){

			m_sprite.invert = false;

			m_chargeCheck = true;

			m_time = 0.0f;
		}
		
		m_slider.value = m_time;

	}


}
