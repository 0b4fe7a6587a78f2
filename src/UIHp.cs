/*
 * Eases an HP slider toward a value derived from the given life count.
 */
using UnityEngine;

public class UIHp : MonoBehaviour
{
    delegate void FncPointer();
    private FncPointer ChargeFnc;
    [SerializeField]
    private UISlider m_slider;


    private float m_time;
    private float m_lerpStart;
    private float m_lerpEnd;
    void Awake()
    {
        ChargeFnc = P_VoidFnc;
    }

    void Update()
    {
        ChargeFnc();
    }

    public void SetHpValue( int life)
    {
        int maxLife = (TableData.m_characterTable[UserInfo.characterID]).Life + 1;
        m_lerpStart = m_slider.value;
        // With a table Life of 3, maxLife is 4; life 3 gives 0 and life 0 gives 0.75, so the
        // slider grows as life is lost.
        m_lerpEnd = (float)(maxLife - (life + 1)) / maxLife;
        m_time = 0;
        ChargeFnc = P_ChageHp;
    }

    void P_VoidFnc() { }
    void P_ChageHp()
    {
        // Unscaled time keeps the bar moving when the game is paused; the ease lasts 0.4 seconds,
        // and Mathf.Lerp clamps any overshoot past 1.
        m_time += Time.unscaledDeltaTime * 2.5f;
        if (m_time > 1)
        {
            ChargeFnc = P_VoidFnc;
        }

        m_slider.value = Mathf.Lerp(m_lerpStart, m_lerpEnd, m_time);
    }
}
