/*
 * Base class for an item bar. Init destroys any old buttons and rebuilds the bar through SkillSet,
 * GoldItemSet and IconReposition. Subclasses override these to decide which buttons exist and
 * where they sit. CreateItemButton instantiates the prefab under m_myTrs with a reset local
 * position, rotation and scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayItemManager : MonoBehaviour {
    [SerializeField]
    protected GameObject m_itemIconPrefab;
    [SerializeField]
    protected Transform m_myTrs;
    [SerializeField]
    protected float m_itemSpace = 136;
    /// <summary>
    /// Buttons owned by this bar. Entries may already be destroyed Unity objects, which is why both
    /// release loops check for null.
    /// </summary>
    protected List<ItemButton> m_itemIcons;

    public void Init() {
        if(m_itemIcons == null) {
            m_itemIcons = new List<ItemButton>();
        } else {
            for(int i = 0; i < m_itemIcons.Count; i++) {
                if(null != m_itemIcons[i]) {
                    Destroy(m_itemIcons[i].gameObject);
                }
            }
        }
        // Repositioning runs last because it lays out whatever the two set steps added.
        m_itemIcons.Clear();
        SkillSet();
        GoldItemSet();
        IconReposition();
    }

    protected virtual void SkillSet() {
    }

    protected  virtual void GoldItemSet() {        
    }

    public virtual void Relese() {
        if(m_itemIcons != null) {
            for(int i = 0; i < m_itemIcons.Count; i++) {
                if(null != m_itemIcons[i]) {
                    Destroy(m_itemIcons[i].gameObject);
                }
            }
            m_itemIcons.Clear();
        }
    }

    protected ItemButton CreateItemButton() {
        Transform item = ((GameObject)GameObject.Instantiate(m_itemIconPrefab)).transform;
        item.parent = m_myTrs;
        item.localPosition = Vector3.zero;
        item.localRotation = Quaternion.identity;
        item.localScale = Vector3.one;
        return item.GetComponent<ItemButton>();
    }

    /// <summary>
    /// Return true when the click used up one charge; ItemButton then lowers its count or destroys
    /// itself.
    /// </summary>
    protected virtual bool UseGoldItem(ItemButton gold_Item) {
        return true;
    }

    protected virtual bool UseSkill(ItemButton skill_Item) {
        return true;
    }

    protected virtual void IconReposition() {
    }
}
