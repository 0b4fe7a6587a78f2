/*
 * Builds the in-run item bar: bought use items stacked downward from the origin, plus a separate
 * skill button above them. The skill button's count comes from the character's SkillLength. It is
 * tracked in m_skillItemBtn rather than m_itemIcons, so Relese and SkillSet destroy it separately.
 * The use callbacks apply buffs through PlayerItemBuff and return false when a buff refuses, which
 * leaves the button and its count unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class UseItemManager : PlayItemManager {
    [SerializeField]
    private PlayerItemBuff m_itemBuff;  

    /// <summary>
    /// Kept outside m_itemIcons, so the base Init loop never touches it.
    /// </summary>
    private ItemButton m_skillItemBtn;

    protected override void SkillSet() {        
        CharacterData charData = TableData.m_characterTable[UserInfo.characterID];
        // Init does not clear this button, so SkillSet removes any button left from a previous
        // build before creating a new one.
        if(null != m_skillItemBtn) {
            Destroy(m_skillItemBtn.gameObject);
            m_skillItemBtn = null;
        }

        switch((SKILL)charData.Skill) {
            // NONE and BOOST_100 get no in-run button; BOOST_100 is offered only by the start bar.
            case SKILL.NONE:            
            case SKILL.BOOST_100:            
                break;
            default:
                ItemButton skillItem = CreateItemButton();
                skillItem.SkillIdx = charData.Skill;
                skillItem.ClickCallBack = UseSkill;
                skillItem.ItemLength = charData.SkillLength;
                m_skillItemBtn = skillItem;
                break;
        }
    }

    public override void Relese() {
        if(m_itemIcons != null) {
            for(int i = 0; i < m_itemIcons.Count; i++) {
                if(null != m_itemIcons[i]) {
                    Destroy(m_itemIcons[i].gameObject);
                }
            }
            m_itemIcons.Clear();
        }        
        if(null != m_skillItemBtn) {
            Destroy(m_skillItemBtn.gameObject);
            m_skillItemBtn = null;
        }
    }
    
    protected override void GoldItemSet() {        
        for(int i = 0; i < PlayItemInven.m_useItemList.Count; i++) {
            ItemButton goldItem = CreateItemButton();
            goldItem.ItemIdx = (int)PlayItemInven.m_useItemList[i];
            goldItem.ClickCallBack = UseGoldItem;
            goldItem.ItemLength = 1;
            m_itemIcons.Add(goldItem);
        }
    }

    protected override void IconReposition() {
        int i = m_itemIcons.Count;
        Vector3 localPos = Vector3.zero;
        
        if(null != m_skillItemBtn) {
            // Sits 1.1 spacings above the first icon. With a spacing of 136 that is y = 149.6,
            // while the use items go to 0, -136 and -272.
            m_skillItemBtn.SetPosition(localPos + Vector3.up * m_itemSpace * 1.1f);
        }
        
        for(i = 0; i < m_itemIcons.Count; i++) {
            m_itemIcons[i].SetPosition(localPos);
            localPos.y -= m_itemSpace;
        }
    }

    protected override bool UseGoldItem(ItemButton gold_Item) {
        bool returnValue = true;
        switch((GOLD_ITEM)gold_Item.ItemIdx) {
            case GOLD_ITEM.MAGNET_UP: m_itemBuff.MagnetWorldItem(true);                
                break;
            case GOLD_ITEM.RECOVERY: m_itemBuff.Recovery(true);                
                break;
            case GOLD_ITEM.BOOST_UP: m_itemBuff.BoostBuff(true);                
                break;
            // Shield reports whether the buff was applied, so a refused shield is not consumed.
            case GOLD_ITEM.SHEIDE: returnValue = m_itemBuff.Shield(true);                
                break;
            case GOLD_ITEM.MONEY_UP: m_itemBuff.MoneyBuff(true);                
                break;
        }
        // Only a consumed item leaves the list; a refused one stays in place for another try.
        if(returnValue) {
            m_itemIcons.Remove(gold_Item);
        }
        return returnValue;
    }

    protected override bool UseSkill(ItemButton skill_Item) {
        bool returnValue = true;
        switch((SKILL)skill_Item.SkillIdx) {
            case SKILL.BOOST_MAX_GO:
                returnValue = PlayerManager.Instance.MaxBoostMode();                
                break;
            case SKILL.SHEIDE:
                returnValue = m_itemBuff.Shield(true);                
                break;
            case SKILL.RECOVERY:
                m_itemBuff.Recovery(true);                
                break;
            case SKILL.BOOST_UP:
                m_itemBuff.BoostBuff(true);                
                break;
            case SKILL.MONEY_UP:
                m_itemBuff.MoneyBuff(true);                
                break;
            case SKILL.MAGNET:
                m_itemBuff.MagnetWorldItem(true);                
                break;
        }
        // On the last use, ItemButton destroys itself after this returns, so the reference is
        // dropped first. With a SkillLength of 3, the third successful click sees 1 here and
        // clears it.
        if(returnValue && skill_Item.ItemLength == 1) {
            m_skillItemBtn = null;
        }
        return returnValue;
    }
}
