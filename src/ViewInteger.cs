/*
 * Base class for number displays built from digit sprites; FONT_SIZE values are the sizes passed
 * to NumberSprite, and SCORE 30 matches its only registered size.
 */
using UnityEngine;
using System.Collections.Generic;

public enum FONT_SIZE
{
     SCORE = 30
}


public abstract class ViewIntiger : MonoBehaviour
{
    public Color m_viewColor = Color.white; 

    [SerializeField]
    protected List<UISprite> m_numberSprite;
    /// <summary>
    /// Sprite names indexed by digit, filled by subclasses from NumberSprite.
    /// </summary>
    protected string[] m_scoreStr;

    public abstract void Init();

    /// <summary>
    /// 표시할 숫자 변경.
    /// </summary>
    public abstract void SetData(int iValue);

    public abstract void SetAlpha(float fAlpah);
}
