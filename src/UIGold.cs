/*
 * Shows a gold amount through a ScoreViewer; initialising and updating do the same thing.
 */
using UnityEngine;

public class UIGold : MonoBehaviour
{
    [SerializeField]
    private ScoreViewer m_number;

    private int m_oldGold;

    public void InitGold(int gold)
    {
        m_oldGold = gold;
        m_number.SetData(m_oldGold);
    }

    public void UpdateGold(int gold)
    {
        InitGold(gold);
    }
}
