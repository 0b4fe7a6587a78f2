/*
 * Shows a popup with a number or a text and plays its animation from the start; AniFinish hides
 * the popup again.
 */
using UnityEngine;

public class UILevelUpView : MonoBehaviour
{
    [SerializeField] private UILabel m_label;
    [SerializeField] private UnityEngine.Animation m_ani;
    [SerializeField] private GameObject m_obj;

    public void ViewStart(int level)
    {
        // Stopping first restarts the animation when a new popup arrives while the last one is
        // still playing.
        m_ani.Stop();
        m_obj.SetActive(true);
        m_label.text = level.ToString();
        m_ani.Play();
    }

    public void ViewStart(string str)
    {
        m_ani.Stop();
        m_obj.SetActive(true);
        m_label.text = str;
        m_ani.Play();
    }

    private void AniFinish()
    {
        m_obj.SetActive(false);
    }
}
