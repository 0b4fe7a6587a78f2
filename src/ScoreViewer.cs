/*
 * Displays an integer as a row of digit sprites, with one instantiated prefab per digit, and grows
 * or shrinks the row when the digit count changes. Sprite names come from NumberSprite for
 * m_fontSize. Index 0 of both m_scoreObj and the inherited m_numberSprite holds the ones digit.
 * After any length change, RePositionObject lays the digits out around this transform according to
 * m_numberPivot.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreViewer : ViewIntiger
{
    public enum PIVOT
    {
        CENTER,
        RIGHT,
        LEFT
    }

    [SerializeField]
    private GameObject m_scorePrefab;
    [SerializeField]
    private float m_spacing = 9.0f;

    private List<GameObject> m_scoreObj;
    public int m_fontSize = (int)FONT_SIZE.SCORE;

    private int m_objLenght;
    public PIVOT m_numberPivot;

    private Transform m_myTrs;

    void Awake()
    {
        GameObject firstObj = ( GameObject )Instantiate(m_scorePrefab);
        m_myTrs = transform;
       
        m_scoreObj = new List<GameObject>();
        // Throws if m_fontSize has no entry in NumberSprite; the default of 30 matches the only
        // registered size.
        m_scoreStr = NumberSprite.GetNumberStrList(m_fontSize);
       

        FncOp.InitTransform(firstObj.transform, m_myTrs);
        for (int i = 0; i < m_scoreObj.Count; i++)
        {
            FncOp.SafetyDestroy(m_scoreObj[i]);
        }
        // The row starts with one digit object showing 0, so m_objLenght is 1 before the first
        // SetData.
        m_numberSprite.Clear();
        m_scoreObj.Clear();
        m_scoreObj.Add(firstObj);
        m_numberSprite.Add(firstObj.GetComponent<UISprite>());
        m_numberSprite[0].spriteName = m_scoreStr[0];
        m_objLenght = 1;
    }

    void Start()
    {
        m_numberSprite[0].color = m_viewColor;
    }

    public override void Init()
    {
        
    }

    /// <summary>
    /// 표시할 숫자를 자리별 스프라이트로 표시.
    /// </summary>
    public override void SetData(int iValue)
    {
        int position = 1;
        // The digit count decides whether sprites must be added or destroyed before drawing.
        int numberLenght = FncOp.GetNumberLength(iValue);

        if (numberLenght != m_objLenght)
        {
            int addLenght = numberLenght - m_objLenght;
            if (addLenght < 0)
            {
                // Surplus sprites are removed while m_objLenght still holds the old length, which
                // DesNumberSprite uses to find the last index.
                DesNumberSprite(addLenght * -1);
            }
            else
            {
                AddNubmerSprite(addLenght);
            }
            m_objLenght = numberLenght;
            RePositionObject();
        }

        // position runs 1, 10, 100 and so on, so sprite i gets the digit for that place; for 407
        // the sprites show 7, 0 and 4 in index order.
        for (int i = 0; i < m_objLenght; i++)
        {
            m_numberSprite[i].spriteName = m_scoreStr[FncOp.GetPositionNumber(iValue, position)];
            position *= 10;
        }
    }

    public override void SetAlpha(float fAlpah)
    {
        for (int i = 0; i < m_numberSprite.Count; i++)
        {
            m_numberSprite[i].alpha = fAlpah;
        }
    }

    /// <summary>
    /// 자리수 보다 커지면 자리수 만들래 넘버 스프라이트 추가.
    /// </summary>
    /// <param name="addLenght">자리수와 갯수 차이</param>
    private void AddNubmerSprite(int addLenght)
    {
        GameObject scObj;
        UISprite spScore;
        for (int i = 0; i < addLenght; i++)
        {
            scObj = (GameObject)Instantiate(m_scorePrefab);
            FncOp.InitTransform(scObj.transform, m_myTrs);
            m_scoreObj.Add(scObj);

            spScore = scObj.GetComponent<UISprite>();
            spScore.color = m_viewColor;

            // New sprites are appended, so they take the higher digit places; RePositionObject
            // sets their positions afterwards.
            m_numberSprite.Add(spScore);
        }
    }

    /// <summary>
    /// 현제 갯수 보다 자리가 작아지면 넘버 스프라이트 제거.
    /// </summary>
    private void DesNumberSprite(int disLenght)
    {
        int removeNumber;
        int lastNumber = m_objLenght - 1;
        for (int i = 0; i < disLenght; i++)
        {
            // Removes from the end, which holds the highest digit places, so index 0 stays the
            // ones digit.
            removeNumber = lastNumber - i;

            FncOp.SafetyDestroy(m_scoreObj[removeNumber]);

            m_scoreObj.RemoveAt(removeNumber);
            m_numberSprite.RemoveAt(removeNumber);
        }
    }

    private void RePositionObject()
    {
        // Adjacent digits sit 2 * m_spacing apart, with higher digit places further left.
        float width = m_spacing * -2;

        switch (m_numberPivot)
        {
            case PIVOT.CENTER:
                // Offset by half the row width: with 3 digits and a spacing of 9, the positions
                // are 18, 0 and -18, centred on the pivot.
                Vector3 startPos = new Vector3(m_spacing * (m_objLenght - 1), 0, 0);
                for (int i = 0; i < m_objLenght; i++)
                {
                    m_scoreObj[i].transform.localPosition = startPos + (Vector3.right * (i * width));
                }
                break;

            case PIVOT.RIGHT:
                // The ones digit sits at the pivot and the number grows leftward.
                startPos = Vector3.zero;
                for (int i = 0; i < m_objLenght; i++)
                {
                    m_scoreObj[i].transform.localPosition = startPos + (Vector3.right * (i * width));
                }
                break;

            case PIVOT.LEFT:
                startPos = Vector3.zero;
                for (int i = 0; i < m_objLenght; i++)
                {
                    // The highest digit sits at the pivot and the number grows rightward; 3 digits
                    // at a spacing of 9 give 36, 18 and 0 for indices 0 to 2.
                    m_scoreObj[i].transform.localPosition = startPos - (Vector3.right * (((m_objLenght - 1)-i) * width));
                }
                break;
        }
    }
}
