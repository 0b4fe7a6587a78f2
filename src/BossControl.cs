using UnityEngine;
using System.Collections;

/// <summary>
/// 보스. 아래에서 부딪히면 "Hit" (데미지), 진입 라인을 지나면 "EnterBoss".
/// 진입 후 주기적으로 공격하고, 맞을 때와 죽을 때 아이템을 떨어뜨린다.
/// </summary>
public class BossControl : MonoBehaviour
{
    public delegate void FncPointer();

    const string AttackFncStr = "AttackLoop";

    [SerializeField]    Collider2D m_collider;      // 몸통 (bossHit)
    [SerializeField]    GameObject m_modelObj;
    [SerializeField]    GameObject m_attackObj;     // 공격 판정 (bossAttack)
    [SerializeField]    float m_attackTerm = 2f;    // 공격 사이 대기
    [SerializeField]    float m_attackTime = 0.5f;  // 공격 판정 유지

    // 보스 등장시 카메라 (GameManager)
    public FncPointer CmrMove;

    private Transform m_myTrs;
    private int m_bossID;
    private int m_maxHp;
    private int m_hp;
    private bool m_isEnter;
    private bool m_isDie;

    void Awake()
    {
        m_myTrs = transform;
        m_attackObj.SetActive(false);
    }

    public void SetHp(int idx, int addHp)
    {
        m_bossID = idx;
        m_maxHp = TableData.m_bossTable[idx].m_hp + addHp;
        m_hp = m_maxHp;
    }

    /// <summary>
    /// 재시작: 게이지를 닫고 보스를 없앤다.
    /// </summary>
    public void Init()
    {
        if (m_isEnter && !m_isDie)
        {
            UIBossGage.Instance.UnView();
        }
        Destroy(gameObject);
    }

    void EnterBoss()
    {
        if (m_isEnter || m_isDie)
        {
            return;
        }

        m_isEnter = true;
        CmrMove();
        UIBossGage.Instance.View(m_maxHp, m_myTrs);
        StartCoroutine(AttackFncStr);
    }

    // 부스트 중에는 float, 아니면 int로 온다
    void Hit(float damage)
    {
        Hit((int)damage);
    }

    void Hit(int damage)
    {
        if (m_isDie)
        {
            return;
        }

        SfxManager.Instance.Play(SFX.EVEMY_HIT, 0);

        m_hp -= damage;
        if (m_hp < 0)
        {
            m_hp = 0;
        }
        UIBossGage.Instance.UpdateGage(m_hp);

        if (m_hp > 0)
        {
            WorldItemMgr.Instance.BossHitGetItem(m_myTrs.position.y);
        }
        else
        {
            Die();
        }
    }

    void Die()
    {
        m_isDie = true;
        StopCoroutine(AttackFncStr);
        m_attackObj.SetActive(false);

        // 통과 라인은 남기고 몸통만 없앤다
        m_collider.enabled = false;
        m_modelObj.SetActive(false);

        UIBossGage.Instance.UnView();
        WorldItemMgr.Instance.BossDie(m_myTrs.position.y, m_bossID);
    }

    IEnumerator AttackLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(m_attackTerm);
            m_attackObj.SetActive(true);
            yield return new WaitForSeconds(m_attackTime);
            m_attackObj.SetActive(false);
        }
    }
}
