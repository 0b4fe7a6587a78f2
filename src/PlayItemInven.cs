/*
 * Holds the items chosen for a run in two lists, split by the item table's m_isStartItem flag.
 */
using System.Collections.Generic;

/// <summary>
/// 게임 내부에서 사용할 인벤
/// </summary>
public static class PlayItemInven
{
    /// <summary>
    /// 사용할 아이탬 킷값을 담아놓는다.
    /// </summary>
    public static List<GOLD_ITEM> m_useItemList;
    public static List<GOLD_ITEM> m_startItemList;

    static PlayItemInven()
    {
        m_useItemList = new List<GOLD_ITEM>();
        m_startItemList = new List<GOLD_ITEM>();
    }

    public static void AddItemList(int itemID)
    {
        if (TableData.m_itemTable[itemID].m_isStartItem)
        {
            // itemID is used both as the table index and as the GOLD_ITEM value; duplicates are
            // kept.
            m_startItemList.Add((GOLD_ITEM)itemID);
        }
        else
        {
            m_useItemList.Add((GOLD_ITEM)itemID);
        }
    }

    public static void ClearList()
    {
        m_useItemList.Clear();
        m_startItemList.Clear();
    }
}
