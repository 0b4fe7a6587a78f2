/*
 * Holds physics presets for the player's Rigidbody2D and wraps the body for other code. Init fills
 * one mass, drag and gravity preset per STATE, and SetValue copies a preset onto the body, so Init
 * must run before any SetValue call. The class also exposes velocity, position, kinematic mode,
 * sleep and an upward push.
 */
using UnityEngine;

public class PlayRigidbodyState : MonoBehaviour 
{
	public enum STATE
	{
		DEFUALT=0,
		BOOST=1,
		SWAMP=2,
		WEATHER_WIND=3,
		WEATHER_SNOW=4,
		WEATHER_RAIN=5,
		/// <summary>
		/// COUNT only sizes the preset table and has no preset of its own.
		/// </summary>
		COUNT=6
	}

	[SerializeField]
	private Rigidbody2D m_rigidbody;

	private RigidbadyValue[] m_rigidValue;

	[SerializeField]
	private float m_addForce = 280.0f;

	public void Init()
	{
		m_rigidValue= new RigidbadyValue[(int)STATE.COUNT];
		m_rigidValue[(int)STATE.DEFUALT] = new RigidbadyValue();
		m_rigidValue[(int)STATE.DEFUALT].mass = 1.0f;
		m_rigidValue[(int)STATE.DEFUALT].drag = 1.0f;
		m_rigidValue[(int)STATE.DEFUALT].gravityScale = 1.0f;

		m_rigidValue[(int)STATE.BOOST] = new RigidbadyValue();
		m_rigidValue[(int)STATE.BOOST].mass = 1.0f;
		m_rigidValue[(int)STATE.BOOST].drag = 0.0f;
		// With zero gravity and zero drag, the body keeps its velocity while boosting unless other
		// forces act on it.
		m_rigidValue[(int)STATE.BOOST].gravityScale = 0.0f;

		m_rigidValue[(int)STATE.SWAMP] = new RigidbadyValue();
		// Forty times the default mass means the same push from AddForce gives a fortieth of the
		// acceleration.
		m_rigidValue[(int)STATE.SWAMP].mass = 40.0f;
		m_rigidValue[(int)STATE.SWAMP].drag = 2.0f;
		m_rigidValue[(int)STATE.SWAMP].gravityScale = 0.0f;

		m_rigidValue[(int)STATE.WEATHER_WIND] = new RigidbadyValue();
		m_rigidValue[(int)STATE.WEATHER_WIND].mass = 1.3f;
		m_rigidValue[(int)STATE.WEATHER_WIND].drag = 0.1f;
		m_rigidValue[(int)STATE.WEATHER_WIND].gravityScale = 1.0f;

		m_rigidValue[(int)STATE.WEATHER_SNOW] = new RigidbadyValue();
		m_rigidValue[(int)STATE.WEATHER_SNOW].mass = 1f;
		m_rigidValue[(int)STATE.WEATHER_SNOW].drag = 0.1f;
		m_rigidValue[(int)STATE.WEATHER_SNOW].gravityScale = 0.8f;

		m_rigidValue[(int)STATE.WEATHER_RAIN] = new RigidbadyValue();
		m_rigidValue[(int)STATE.WEATHER_RAIN].mass = 1.5f;
		m_rigidValue[(int)STATE.WEATHER_RAIN].drag = 2.0f;
		m_rigidValue[(int)STATE.WEATHER_RAIN].gravityScale = 0.5f;
	}

	public void SetValue(STATE state)
	{
		m_rigidbody.mass = m_rigidValue[(int)state].mass;
		m_rigidbody.drag=m_rigidValue[(int)state].drag;
		m_rigidbody.gravityScale = m_rigidValue[(int)state].gravityScale;
	}

	public Vector2 Velocity
	{
		get
		{
			return m_rigidbody.velocity;
		}
		set
		{
			m_rigidbody.velocity = value;
		}
	}
	
	public bool Kinematic
	{
		set
		{
			m_rigidbody.isKinematic = value;
		}
	}

	/// <summary>
	/// Adds the force up.
	/// </summary>
	public void AddForce()
	{
		// The push is skipped once upward speed reaches 4, so repeated calls cannot keep speeding
		// the body up. At 3.9 it still gets the full 280 force.
		if(m_rigidbody.velocity.y < 4.0f)
		{
			m_rigidbody.AddForce(Vector2.up * m_addForce);
		}
	}

	public Vector2 Position
	{
		get
		{
			return m_rigidbody.position;
		}
		set
		{
			m_rigidbody.position = value;
		}
	}

	public void Sleep()
	{
		m_rigidbody.Sleep();
	}

	public void WakeUp()
	{
		m_rigidbody.WakeUp();
	}
}
