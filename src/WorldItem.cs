/*
 * Base for collectible items: each instance takes a rising key from a shared counter, caches its
 * transform, the Trap layer and the player's transform, then lets the subclass initialise. Update
 * runs the current TakeMove step and then OnUpdate; P_TakeMove flies the item along a curve to the
 * player, and P_PositionMove lifts the pivot to a point height above its start.
 * PlayerManager.Instance must exist before any item wakes.
 */
using UnityEngine;

public class WorldItem : MonoBehaviour {

	protected delegate void FncPointer();
	
	/// <summary>
	/// Static, so keys keep rising over all items; the first key is 1.
	/// </summary>
	static int CreateCount = 0;
	public static float lerpSpeed = 1.5f;

	[SerializeField]
	protected Collider2D m_collider;

	protected Transform m_myTrs;
	protected int m_myKey;
	
	public int myType;

	protected int trapLayer;
	protected Transform m_playerTrs;
	protected FncPointer TakeMove;

	protected float m_moveTime;

	protected Vector3 m_startPos;
	protected Vector3 m_dirPos;
	protected Vector3 m_endPos;

	protected Transform m_pivotTrs;
	protected GameObject m_pivotObj;

	public int Key {
		get { return m_myKey; }
	}
	
	protected void Awake() {
		CreateCount ++;
		m_myKey = CreateCount;

		m_myTrs = transform;
		trapLayer = LayerMask.NameToLayer("Trap");
		m_playerTrs = PlayerManager.Instance.MyTrs;
		TakeMove = P_VoidFnc;

		InitAwake();
	}

	protected void Update() {
		TakeMove();
		OnUpdate();
	}

	protected virtual void InitAwake(){}

	protected virtual void OnUpdate(){}

	public virtual void TakeItem() {}

	public virtual void PositionInit(float preHeight, bool rot) {}
	
	public virtual void Disable() {}

	public virtual void UnView() {}

	public void SetParent(Transform parent) {
		m_pivotTrs.parent = parent;
	}

	public bool CheckUnView() {
		bool unView = false;
		
		// Out of view once more than 8 units below the player: item y 2 with player y 11 gives -9.
		if(m_myTrs.position.y - m_playerTrs.position.y < -8) {
			unView = true;
		}

		return unView;
	}

	protected void P_VoidFnc() { }

	protected void P_TakeMove() {
		// At lerpSpeed 1.5 the flight lasts about 0.67 seconds.
		m_moveTime += Time.deltaTime * lerpSpeed;
		
		// At the end the step is switched off and Disable puts the item back to the pool, its
		// position reset.
		if(m_moveTime > 1f) {
			m_moveTime = 1f;
			TakeMove = P_VoidFnc;
			Disable();
			return;
		}

		// The player's position is read each frame, so the path follows a moving player.
		m_myTrs.position = GameFnc.CurveThreePos(m_startPos, m_playerTrs.position, m_dirPos, m_moveTime);
	}

	protected void P_PositionMove() {
		// 2.25 per second at the default speed, about 0.44 seconds.
		m_moveTime += Time.deltaTime * lerpSpeed * 1.5f;
		
		if(m_moveTime > 1f) {
			m_moveTime = 1f;
			TakeMove = P_VoidFnc;
		}

		m_pivotTrs.position = GameFnc.CurveThreePos(m_startPos, m_endPos, m_dirPos, m_moveTime);
	}

	public virtual void InitUpPosition (float height) {
		m_pivotObj.SetActive(true);

		m_startPos = m_pivotTrs.position;
		m_dirPos = m_startPos 
			+ (Vector3.up * height * 0.5f)
				+((Random.Range(0, 2) == 0? -2f:2f)* Vector3.right);
		m_endPos = m_startPos + (Vector3.up * height);
		
		m_moveTime = 0;

		TakeMove = P_PositionMove;

		m_collider.enabled = true;
	}

	public void XposSet (float xPos)
	{
		Vector3 pos = m_pivotTrs.localPosition;
		pos.x = xPos;
		m_pivotTrs.localPosition = pos;
	}
}
