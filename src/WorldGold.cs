/*
 * Pooled coin item. InitPlay parks the coin at x 10 and, after a delay coroutine, brings it back
 * to x 0 and plays the second animation; InitUpPosition instead flies it up along a curve.
 * IncomeFinish either plays one of two other animations or starts a countdown that calls Disable
 * after m_veiwTime seconds. TakeItem credits m_gold and flies the coin toward the player; the base
 * class's P_TakeMove then calls Disable, which hands it back to WorldItemMgr by key.
 */
using UnityEngine;
using System.Collections;

public class WorldGold : WorldItem {

	const string delayFncName = "PlayWait";

	[SerializeField]
	TextureSprite m_sprite;
	[SerializeField]
	Animation m_animation;
	[SerializeField]
	ParticleSystem m_particle;

	float m_veiwTime = 2f;

	readonly string[] aniName = {"gold00", "gold01", "gold02"};



	bool m_bCheckViewTime;
	float m_time;


	


	float m_playDelay;
	bool m_coroutine;
	int m_gold;

	protected override void InitAwake() {
		// The coin hangs under a pivot parent: placement and activation go through the pivot while
		// the coin's own local position stays at zero.
		m_pivotTrs = m_myTrs.parent;
		m_myTrs.localPosition = Vector3.zero;
		m_pivotObj = m_pivotTrs.gameObject;

		m_sprite.Loop = true;
		m_sprite.AniStateLength = 1;
		m_sprite.Init(0.75f);
		
		m_bCheckViewTime = false;
	}

	protected override void OnUpdate() {
		if(m_bCheckViewTime){
			ViewOut();
		}
	}

	public void InitPlay(float delay) {
		Vector3 pos = m_pivotTrs.localPosition;
		pos.x = 10f;
		m_pivotTrs.localPosition =pos;

		m_pivotObj.SetActive(true);
		TakeMove = P_VoidFnc;

		m_playDelay = delay;
		StartCoroutine(delayFncName);
	}

	public override void InitUpPosition (float height) {
		m_myTrs.localPosition = Vector3.zero;

		m_pivotObj.SetActive(true);

		m_startPos = m_pivotTrs.position;
		m_dirPos = m_startPos 
			+ (Vector3.up * height)
				+((Random.Range(0, 2) == 0? -2f:2f)* Vector3.right);
		m_endPos = m_startPos + (Vector3.up * height);
		
		m_moveTime = 0;

		TakeMove = P_PositionMove;

		m_sprite.AniPlay(0);
		m_collider.enabled = true;
	}

	IEnumerator PlayWait ()
	{
		// Marks a pending wait so Disable and UnView call StopCoroutine only while one runs.
		m_coroutine = true;
		yield return new WaitForSeconds(m_playDelay);
		m_coroutine = false;

		Vector3 pos = m_pivotTrs.localPosition;
		pos.x = 0f;
		m_pivotTrs.localPosition = pos;

		m_bCheckViewTime = false;

		m_sprite.AniPlay(0);

		TakeMove = P_VoidFnc;

		m_animation.Play(aniName[1]);

		m_collider.enabled = true;
	}

	public void IncomeFinish() {
		// Integer range 0..9: 0-1 play the first animation, 2-3 the third, and the other six start
		// the view timer.
		switch(Random.Range(0, 10)){
		case 0:
		case 1: //20%
			m_animation.Play(aniName[0]);
			break;
		case 2:
		case 3: //20%
			m_animation.Play(aniName[2]);
			break;
		case 4:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9: //60%
			m_bCheckViewTime = true;
			m_time = 0f;
			break;
		}
	}

	void ViewOut() {
		m_time += Time.deltaTime;
		if(m_time > m_veiwTime) {
			m_bCheckViewTime = false;
			Disable();
		}
	}

	public void SetGold(int gold) {
		m_gold = gold;
		switch(m_gold) {
		case 1:
			// Scale follows value: 1 half size, 10 three quarters, 100 full; any other value keeps
			// the current scale.
			m_myTrs.localScale = Vector3.one * 0.5f;
			break;
		case 10:
			m_myTrs.localScale = Vector3.one * 0.75f;
			break;
		case 100:
			m_myTrs.localScale = Vector3.one * 1f;
			break;
		}
	}

	public override void Disable ()
	{
		m_myTrs.localPosition = Vector3.zero;
		m_pivotTrs.localPosition = Vector3.zero;
		m_pivotObj.SetActive(false);
		WorldItemMgr.Instance.RepayGoldObj(m_myKey);

		m_bCheckViewTime = false;

		if(m_coroutine) {
			StopCoroutine(delayFncName);
		}

		// Re-enabled so the coin can be picked up again when reused from the pool.
		m_collider.enabled = true;
	}

	public override void UnView ()
	{
		m_myTrs.localPosition = Vector3.zero;
		m_pivotObj.SetActive(false);
		m_bCheckViewTime = false;
		if(m_coroutine) {
			StopCoroutine(delayFncName);
		}
	}

	public override void TakeItem()
	{
		SfxManager.Instance.Play(SFX.GOLD, 2);

		m_particle.transform.position = m_myTrs.position;
		m_particle.Stop();
		m_particle.Play();

		m_bCheckViewTime = false;
		m_animation.Stop();

		m_startPos = m_myTrs.position;
		m_dirPos = m_startPos + (Vector3.up * 3) + ((Random.Range(0, 2) == 0? -1.5f:1.5f)* Vector3.right);
		m_moveTime = 0;

		TakeMove = P_TakeMove;

		PlayInfo.TakeMoney(m_gold);

		// Blocks a second pickup while the coin flies to the player.
		m_collider.enabled = false;

		UIManager.Instance.GoldUpdate();
	}

	public override void PositionInit(float preHeight, bool rot)
	{
		Vector3 pos = m_pivotTrs.localPosition;
		pos.x = 0;
		pos.y = preHeight;
		m_pivotTrs.position = pos;

		if(rot) {
			m_pivotTrs.Rotate(Vector3.up, 180);
		}
	}
}
