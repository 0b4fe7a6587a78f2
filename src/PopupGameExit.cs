/*
 * Runs the in-game exit board. Enable shows it with its open animation and pauses the player, and
 * Disable plays the end animation and resumes the game. View pauses the game, and UnView hides the
 * board, releases the back block and unpauses the player. The buttons fade out to the main menu,
 * restart the game, or just close the board.
 */
using UnityEngine;

public class PopupGameExit : MonoBehaviour
{
    [SerializeField] private GameObject m_myObj = null;
    [SerializeField] private Animation m_ani = null;

    public void Enable()
    {
        m_ani.Play("boardAnimation");
        m_myObj.SetActive(true);
        PlayerManager.Instance.Pause();
    }

    public void Disable()
    {
        m_ani.Play("boardEnd");
        GameManager.Instance.GamePauseRestart();
    }

    public void View ()
    {
        GameManager.Instance.GamePause();
    }

    public void UnView()
    {
        m_myObj.SetActive(false);
        UIManager.Instance.m_PopupMgr.DisableBlockBack();
        PlayerManager.Instance.UnPause();
    }

    public void ClickMainMenu()
    {
        UnityToAndroid.checkConnect = true;
        SceneBlend.Instance.FadeIn();
        SceneBlend.Instance.FinishCallBack = FadeFinish;
        BgmManager.Instance.BoostEnd();
    }

    private void FadeFinish()
    {
        // The time scale is reset before the scene loads so the next scene does not start at the
        // paused scale, since the scale carries across loads.
        Time.timeScale = 1.0f;
        EmptyManager.bClearFinish = false;
        Application.LoadLevel("40_Empty");
    }

    public void ClickRestart()
    {
        Disable();
        GameManager.Instance.ReStart();
        BgmManager.Instance.BoostEnd();
    }

    public void ClickCancle()
    {
        Disable();
    }
}
