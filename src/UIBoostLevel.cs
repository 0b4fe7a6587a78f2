/*
 * Drives the boost button's look for levels 0 to 3: the level sprite, a scale pulse, the ready
 * marker and a max-level highlight. Level 1 starts the pulse, levels 2 and 3 only make it faster,
 * and level 0 eases the button back to its minimum scale. Update calls whatever PingPongFnc holds,
 * and the pulse routines swap it between growing and shrinking. A click hides the highlight only
 * when the player manager accepts the start of boost mode.
 */
using UnityEngine;

public class UIBoostLevel : MonoBehaviour {

    delegate void FncPointer();

    private FncPointer PingPongFnc;
    [SerializeField]
    private UIBoostReady m_boostReady;
    [SerializeField] private  UISprite m_sprite;
    [SerializeField] private  UnityEngine.Animation m_ani;
    [SerializeField] private Transform m_boostBtnTrs;

    [SerializeField] private Vector2 m_minScale;
    [SerializeField] private Vector2 m_maxScale;
    /// <summary>
    /// These are defaults for levels 1 to 3. Each half of a pulse takes 1 / speed seconds; for
    /// example, speed 4 gives 0.25 seconds.
    /// </summary>
    [SerializeField] private float[] m_scaleSpeeds = { 2, 4, 7 };
    private float m_scaleSpeed = 1f;
    private float m_scaleTime;
    private Vector2 m_lerpStartScale;

    [SerializeField] private GameObject m_boosMaxObj;
    [SerializeField] private TweenScale m_boostMaxTween;

    private string[] m_levelTexStr = {string.Empty, "booster_lv1", "booster_lv2", "booster_max"};

    public void InitButton()
    {
        m_boosMaxObj.SetActive(false);
    }

    public void ChangeLevel(int level)
    {
        // Levels above 3 leave the sprite and the animation untouched and match no case below.
        if (level < m_levelTexStr.Length)
        {
            m_sprite.spriteName = m_levelTexStr[level];
            m_ani.Play();

        }

        switch (level)
        {
            case 0:
                EndPingPong();
                break;
            case 1:
                m_scaleSpeed = m_scaleSpeeds[0];
                StartPingPong();
                // The ready marker uses a zero-based index, one below the level.
                m_boostReady.EnableUI(0);
                break;
            case 2:
                m_scaleSpeed = m_scaleSpeeds[1];
                m_boostReady.EnableUI(1);
                break;
            case 3:
                m_scaleSpeed = m_scaleSpeeds[2];
                m_boostReady.EnableUI(2);
                CommentManager.Instance.ChargeBoost();
                m_boosMaxObj.SetActive(true);

                // Max level adds a gentle ping-pong swell from scale 1 to 1.03, restarted from its
                // beginning each time level 3 is reached.
                m_boostMaxTween.from = new Vector3(1f, 1f, 1f);
                m_boostMaxTween.to = new Vector3(1.03f, 1.03f, 1.03f);
                m_boostMaxTween.ResetToBeginning();
                m_boostMaxTween.style = UITweener.Style.PingPong;
                m_boostMaxTween.enabled = true;
                break;
        }
    }

    private void StartPingPong()
    {
        m_scaleTime = 0;
        m_lerpStartScale = m_boostBtnTrs.localScale;
        PingPongFnc = PingPongBig;
    }

    private void EndPingPong()
    {
        m_scaleTime = 0;
        m_lerpStartScale = m_boostBtnTrs.localScale;
        PingPongFnc = PingPongFinish;
    }

    private void PingPongBig()
    {
        m_scaleTime += Time.deltaTime*m_scaleSpeed;
        m_boostBtnTrs.localScale = Vector2.Lerp(m_lerpStartScale, m_maxScale, m_scaleTime);
        if (m_scaleTime > 1)
        {
            m_scaleTime = 0;
            PingPongFnc = PingPongSmall;
            // Vector2.Lerp clamps its factor, so the scale has reached m_maxScale exactly before
            // the shrinking half begins.
            m_lerpStartScale = m_boostBtnTrs.localScale;
        }
    }

    private void PingPongSmall()
    {
        m_scaleTime += Time.deltaTime*m_scaleSpeed;
        m_boostBtnTrs.localScale = Vector2.Lerp(m_lerpStartScale, m_minScale, m_scaleTime);
        if (m_scaleTime > 1)
        {
            m_scaleTime = 0;
            PingPongFnc = PingPongBig;
            m_lerpStartScale = m_boostBtnTrs.localScale;
        }
    }

    /// <summary>
    /// The time is clamped to 1 before the final lerp, so the button settles at its minimum size.
    /// </summary>
    private void PingPongFinish()
    {
        // The shrink keeps the speed of the last level reached, so leaving boost from level 3
        // settles faster than leaving it from level 1.
        m_scaleTime += Time.deltaTime*m_scaleSpeed;
        if (m_scaleTime > 1)
        {
            m_scaleTime = 1;
            PingPongFnc = VoidFnc;
        }
        m_boostBtnTrs.localScale = Vector2.Lerp(m_lerpStartScale, m_minScale, m_scaleTime);
    }


    private void VoidFnc()
    {
        
    }

    private void Awake()
    {
        // Gives Update a routine to call before ChangeLevel is ever used.
        PingPongFnc = VoidFnc;
        m_boosMaxObj.SetActive(false);
    }

    private void Update()
    {
        PingPongFnc();
    }

    public void ClickBoostButton()
    {
        if (PlayerManager.Instance.BoostModeStart())
        {
            m_boosMaxObj.SetActive(false);
        }
    }
}
