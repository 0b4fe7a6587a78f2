using UnityEngine;

/// <summary>
/// Plain values, unlike the XOR-encoded values in CharacterData.
/// </summary>
public class ItemData
{
    public int m_price;
    public bool m_isStartItem;
}
