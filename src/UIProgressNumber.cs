using UnityEngine;

/// <summary>
/// 로그인 진행 바와 퍼센트 숫자
/// </summary>
public class UIProgressNumber : MonoBehaviour
{
    [SerializeField]
    private UIProgressBar m_progressBar;
    [SerializeField]
    private UILabel m_number;

    public void InitZero()
    {
        SetProgress(0f);
    }

    /// <summary>
    /// value 는 0~1
    /// </summary>
    public void SetProgress(float value)
    {
        m_progressBar.value = value;
        m_number.text = Mathf.RoundToInt(value * 100f) + "%";
    }
}
