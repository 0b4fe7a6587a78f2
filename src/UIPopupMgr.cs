/*
 * Coordinates the game-over and exit popups with a shared blocking background; m_bOpen records
 * whether a popup has put that background up.
 */
using UnityEngine;
using System.Collections;

public class UIPopupMgr : MonoBehaviour
{
    [SerializeField]
    private PopupGameOver m_popupGameOver;
    [SerializeField]
    private PopupGameExit m_popupGameExit;

    [SerializeField]
    private GameObject m_blockBack;

    private bool m_bOpen;

    public void Disable()
    {
        m_popupGameExit.UnView();
        m_popupGameOver.UnView();
    }

    public void DisableBlockBack()
    {
        SfxManager.Instance.Play(MENU.POP_CLOSE, 1);
        m_blockBack.SetActive(false);
        m_bOpen = false;
    }

    public void PopUpGameOver()
    {
        StartCoroutine("WaitGameOver");        
    }

    IEnumerator WaitGameOver()
    {
        yield return new WaitForSeconds(0.5f);
        // An open exit popup is closed first so that the game-over popup replaces it.
        if (m_bOpen)
        {
            m_popupGameExit.Disable();
        }
        SfxManager.Instance.Play(MENU.POP_UP, 1);
        m_popupGameOver.Enable();
        m_blockBack.SetActive(true);
        m_bOpen = true;
    }

    public void PopUpGameExit()
    {
        // When a popup is already open, this call closes the exit popup instead; no exit popup
        // opens once the game is over.
        if (!m_bOpen)
        {
            if (GameManager.Instance.GameState != GAME_STATE.OVER)
            {
                SfxManager.Instance.Play(MENU.POP_UP, 1);
                m_bOpen = true;
                m_popupGameExit.Enable();
                m_blockBack.SetActive(true);
            }
        }
        else
        {
            m_popupGameExit.Disable();
        }
    }
}
