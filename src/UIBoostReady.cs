/*
 * Shows exactly one of three boost-ready markers and replays its animation; all three start
 * hidden.
 */
using UnityEngine;

public class UIBoostReady : MonoBehaviour 
{
    [SerializeField] private Animation m_ani;
    [SerializeField]
    private GameObject[] m_boostLevel;

    private void Awake()
    {
        m_boostLevel[0].SetActive(false);
        m_boostLevel[1].SetActive(false);
        m_boostLevel[2].SetActive(false);
    }

    public void EnableUI(int level)
    {
        Disable();
        m_boostLevel[level].SetActive(true);
        // Stopping first makes the animation replay from the start even if it is still running.
        m_ani.Stop();
        m_ani.Play();
    }

    private void Disable()
    {
        m_boostLevel[0].SetActive(false);
        m_boostLevel[1].SetActive(false);
        m_boostLevel[2].SetActive(false);
    }
}
