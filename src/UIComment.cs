/*
 * Speech balloon that shows a comment from TableData.m_chrComment for the current character and
 * follows the player on screen. Showing a comment sets the text, sizes the balloon to fit it and
 * stops the fade tween. UnView restarts the alpha tween, and TweenFinish hides the object and
 * stops the following.
 */
using UnityEngine;

public class UIComment : MonoBehaviour
{
    private GameObject m_myObj;
    [SerializeField]
    private UIWidget m_default;
    [SerializeField]
    private UISprite m_balloon;
    [SerializeField]
    private UILabel m_labelTxt;

    [SerializeField]
    private Transform m_playerPivot;
    private Transform m_myTrs;

    [SerializeField]
    private bool m_bFollowPlayer;

    [SerializeField]
    private Camera m_objCamera;
    [SerializeField]
    private Camera m_uiCamera;

    [SerializeField]
    private TweenAlpha m_tweenAlpha;

    void Awake()
    {
        m_myObj = gameObject;
        m_myTrs = transform;

        TweenFinish();
    }


    /// <summary>
    /// True from a ViewSpeech call until TweenFinish, including while the balloon fades out.
    /// </summary>
    public bool IsView
    {
        get { return m_bFollowPlayer; }
    }

    /// <summary>
    /// 캐릭터 기본 이벤트
    /// </summary>
    public void ViewSpeechBalloon(COMMENT_STATE state)
    {
        int size = TableData.m_chrComment[UserInfo.characterID][state].Count;
        if (UserInfo.characterID == 0 && state == COMMENT_STATE.WEATHER)
        {
            // For character 0, the last 7 lines of the weather list are left out of the random
            // pick.
            size -= 7;
        }
        // Random.Range with ints excludes the upper bound, so indices 0 to size - 1 are possible.
        string info = (TableData.m_chrComment[UserInfo.characterID][state])[Random.Range(0, size)];
        m_myObj.SetActive(true);

        m_labelTxt.text = info;
        // Shrinking the label to 1 by 1 before MakePixelPerfect gives it the text's natural size;
        // the balloon then pads that by 65 in width and 30 in height.
        m_labelTxt.SetDimensions(1,1);
        m_labelTxt.MakePixelPerfect();
        m_balloon.SetDimensions(m_labelTxt.width + 65, m_labelTxt.height + 30);

        m_bFollowPlayer = true;
        m_default.alpha = 1;

        m_tweenAlpha.enabled = false;
    }

    /// <summary>
    /// 캐릭터 Event Table 리스트[comment] 줄
    /// </summary>
    public void ViewSpeechBallon(COMMENT_STATE state, int comment)
    {
        // comment must be a valid index into this state's list for the current character.
        string info = (TableData.m_chrComment[UserInfo.characterID][state])[comment];

        m_myObj.SetActive(true);

        m_labelTxt.text = info;
        m_labelTxt.SetDimensions(1, 1);
        m_labelTxt.MakePixelPerfect();
        m_balloon.SetDimensions(m_labelTxt.width + 65, m_labelTxt.height + 30);

        m_bFollowPlayer = true;
        m_default.alpha = 1;

        m_tweenAlpha.enabled = false;
    }

    public void UnView()
    {
        m_tweenAlpha.ResetToBeginning();
        m_tweenAlpha.enabled = true;
    }

    void LateUpdate()
    {
        if (m_bFollowPlayer)
        {
            Vector3 screenPositon = m_objCamera.WorldToScreenPoint(m_playerPivot.position);
            Vector3 posTemp = m_uiCamera.ScreenToWorldPoint(screenPositon);
            posTemp.z = 0;
            m_myTrs.position = posTemp;
            // The position is projected through the object camera and back through the UI camera,
            // then moved 19 local units to the right of the pivot.
            m_myTrs.localPosition += Vector3.right * 19;
        }
    }

    public void TweenFinish()
    {
        m_myObj.SetActive(false);
        m_bFollowPlayer = false;
    }
}
