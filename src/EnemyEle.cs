/*
 * Enemy that sits between blocks. Init parents it, places it at x 0 and the given height, and
 * loads its hit points from the enemy table by id. hit lowers the hit points by a power and shows
 * the shared enemy gauge; OneShot sets them to zero at once. Both end in Die, which marks the
 * enemy dead, hides the gauge if this enemy was showing it, reports the death height and the
 * table's m_comeInLevel to WorldItemMgr, and destroys the object.
 */
using UnityEngine;

/// <summary>
/// 적. 아래에서 부딪히면 "hit" (Power만큼), 부스트면 "OneShot"으로 바로 죽는다.
/// </summary>
public class EnemyEle : MonoBehaviour
{
    [SerializeField]    float m_chrHeight = 1f;     // 게이지 표시 높이

    /// <summary>
    /// Cached in Awake, so Init must run after Awake has set it.
    /// </summary>
    private Transform m_myTrs;
    private int m_id;
    private float m_hp;
    private bool m_isDie;
    /// <summary>
    /// True only while the shared UIEnemyGage is showing this enemy, so Die and OnDestroy hide the
    /// gauge only when this enemy put it up.
    /// </summary>
    private bool m_isGageView;

    public Transform MyTrs { get { return m_myTrs; } }
    public float ChrHeight { get { return m_chrHeight; } }
    public int ID { get { return m_id; } }
    public float Hp { get { return m_hp; } }

    void Awake()
    {
        m_myTrs = transform;
    }

    void OnDestroy()
    {
        // An enemy destroyed without dying, such as one removed by EnemyManager, would otherwise
        // leave the gauge visible; the null check covers the gauge singleton already being gone.
        if (m_isGageView && null != UIEnemyGage.Instance)
        {
            UIEnemyGage.Instance.UnView();
        }
    }

    public void Init(Transform parent, int id, float height)
    {
        m_myTrs.parent = parent;
        Vector3 pos = m_myTrs.position;
        pos.x = 0f;
        pos.y = height;
        m_myTrs.position = pos;

        m_id = id;
        m_hp = TableData.m_enemyTable[id].m_life;
    }

    void hit(int power)
    {
        // Stops repeat hits that land between Die and the end-of-frame Destroy from running Die a
        // second time.
        if (m_isDie)
        {
            return;
        }

        SfxManager.Instance.Play(SFX.EVEMY_HIT, 0);

        // 맞기 전 값에서 게이지가 줄어든다
        UIEnemyGage.Instance.View(this);
        m_isGageView = true;

        // Clamped at zero: hp 3 hit with power 5 becomes 0 rather than -2, so the gauge never gets
        // a negative value.
        m_hp = Mathf.Max(m_hp - power, 0f);
        UIEnemyGage.Instance.UpdateGage(m_hp);

        if (m_hp <= 0f)
        {
            Die();
        }
    }

    void OneShot()
    {
        if (m_isDie)
        {
            return;
        }

        SfxManager.Instance.Play(SFX.EVEMY_HIT, 0);
        m_hp = 0f;
        Die();
    }

    void Die()
    {
        m_isDie = true;
        if (m_isGageView)
        {
            UIEnemyGage.Instance.UnView();
            m_isGageView = false;
        }

        // Gets the death height and the level at which this enemy type starts to appear.
        WorldItemMgr.Instance.EnemyDie(m_myTrs.position.y, TableData.m_enemyTable[m_id].m_comeInLevel);
        Destroy(gameObject);
    }
}
