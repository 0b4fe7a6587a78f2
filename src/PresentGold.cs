/*
 * After StartPos, moves a coin along a curve from a start point to an end point over one second.
 * It then plays a sound, credits the gold and destroys itself.
 */
using UnityEngine;

public class PresentGold : MonoBehaviour {
    private float m_lerpSpeed = 1;
    private float m_lerpTime;
    private Vector3 m_lerpStart;
    private Vector3 m_lerpEnd;
    private Vector3 m_lerpDir;
    private Transform m_myTrs;
    private int m_money;

    [SerializeField]
    private TextureSprite m_sprite;

    void Awake()
    {
        m_myTrs = transform;
        // Starting above 1 keeps Update idle until StartPos resets the time to 0.
        m_lerpTime = 2;
    }

    void Start()
    {
        m_sprite.Loop = true;
        m_sprite.AniStateLength = 1;
        m_sprite.Init(0.75f);
        m_sprite.AniPlay(0);
    }

    public void StartPos(Vector3 wStart, Vector3 wEnd, Vector3 dir, int money)
    {
        m_lerpStart = wStart; 
        m_lerpEnd = wEnd;
        m_lerpDir = dir;
        m_lerpTime = 0;
        m_money = money;

        // Amounts of 1, 10 and 100 scale to 0.1, 0.15 and 0.2. Any other amount keeps the existing
        // scale.
        switch (money)
        {
            case 1:
                m_myTrs.localScale = Vector3.one * 0.1f;
                break;

            case 10:
                m_myTrs.localScale = Vector3.one * 0.15f;
                break;

            case 100:
                m_myTrs.localScale = Vector3.one * 0.2f;
                break;

        }

    }

    void Update()
    {
        if (m_lerpTime < 1)
        {
            m_lerpTime += Time.deltaTime * m_lerpSpeed;

            // The gold is credited on the frame where t passes 1. Destroy takes effect at the end
            // of the frame, so the position is still set once with t slightly over 1.
            if (m_lerpTime > 1)
            {
                SfxManager.Instance.Play(SFX.GOLD, 2);
                Destroy(gameObject);
                UserInfo.GoldUpdate(m_money);
                UIManager.Instance.GoldUpdate();
            }

            m_myTrs.position = GameFnc.CurveThreePos(m_lerpStart, m_lerpEnd, m_lerpDir, m_lerpTime);
        }
    }

}
