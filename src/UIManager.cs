/*
 * In-game HUD hub that other code reaches through the static Instance to update the score, life
 * bar and gold and to play the click sound.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    private static UIManager instance = null;
    public static UIManager Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// score view 변경.
    /// </summary>
    [SerializeField]
    private ScoreViewer m_score;
    [SerializeField]
    private Animation m_scoreAni;

    [SerializeField]
    private UIHp m_life;

    public UIPopupMgr m_PopupMgr;

    [SerializeField]
    private UIGold    m_gold;

    public UIBoostChage m_boostTime;
    public UIBoostGage  m_boostGage;
    public UIBoostLevel m_boostLevel;

    public FinishCapture m_finishTexture;

    void Start()
    {
        // Instance is assigned in Start rather than Awake, so it is still null during other
        // objects' Awake; OnDestroy clears it again.
        instance = this;
        m_PopupMgr.Disable();
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// 점수를 표시한다.
    /// </summary>
    /// <param name="score">표시할 점수</param>
    public void SetScore(int score)
    {
        // The score animation restarts on every update before the digits change.
        m_scoreAni.Play();
        m_score.SetData(score);
    }

    public void SetLife(int life)
    {
        m_life.SetHpValue(life);
    }

    public void GoldInit()
    {
        m_gold.InitGold(UserInfo.Gold);
    }

    public void GoldUpdate()
    {
        // Shows stored gold plus the gold earned in the current play.
        m_gold.UpdateGold(UserInfo.Gold + PlayInfo.PlayMoney);
    }

    /// <summary>
    /// 버튼 클릭 사운드
    /// </summary>
    public void ButtonClickSound()
    {
        SfxManager.Instance.Play(MENU.MOUSE_CLICK);
    }
}
