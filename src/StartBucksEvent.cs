/*
 * Click handler that opens the event notice through the menu's notice manager.
 */
using UnityEngine;

public class StartBucksEvent : MonoBehaviour
{
    public void Click()
    {
        MenuMgr.Instance.m_noticeMgr.StarbucksEventOpen();
    }
}
