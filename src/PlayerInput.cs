/*
 * Turns each OnPress message into alternating press and release notifications: odd calls raise the
 * static EvClickDown and even calls raise EvClickUp, both with null sender and arguments.
 */
using UnityEngine;
using System;

public class PlayerInput : MonoBehaviour
{
    public static event EventHandler EvClickDown;
    public static event EventHandler EvClickUp;

    private bool m_bPress;


    void OnPress()
    {
        m_bPress = !m_bPress;

        if (m_bPress)
            ClickDown();
        else
            ClickUp();


    }

    private void ClickDown()
    {
        if (null != EvClickDown)
            EvClickDown(null, null);
    }

    private void ClickUp()
    {
        if (null != EvClickUp)
            EvClickUp(null, null);
    }
}
