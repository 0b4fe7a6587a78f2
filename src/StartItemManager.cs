/*
 * Builds the pre-run bar of one-shot start items and the character's boost skill, centred
 * horizontally. Using any one button applies its boost and then releases the whole bar, so only
 * one choice is made per run.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartItemManager : PlayItemManager {
    protected override void SkillSet() {        
        // Only a character whose skill is BOOST_100 gets a button here; the in-run bar skips that
        // skill.
        CharacterData charData = TableData.m_characterTable[UserInfo.characterID];                
        switch((SKILL)charData.Skill) {
        case SKILL.BOOST_100:
            ItemButton skillItem = CreateItemButton();
            skillItem.SkillIdx = charData.Skill;
            skillItem.ClickCallBack = UseSkill;
            skillItem.ItemLength = 1;
            m_itemIcons.Add(skillItem);
            break;
        default:
            break;
        }
    }     
    
    protected override void GoldItemSet() {        
        for(int i = 0; i < PlayItemInven.m_startItemList.Count; i++) {
            ItemButton goldItem = CreateItemButton();
            goldItem.ItemIdx = (int)PlayItemInven.m_startItemList[i];
            goldItem.ClickCallBack = UseGoldItem;
            goldItem.ItemLength = 1;
            m_itemIcons.Add(goldItem);
        }
    }

    protected override void IconReposition() {        
        int i = m_itemIcons.Count;
        Vector3 localPos = Vector3.zero;
        // Centres the row on the origin. With 3 icons and a spacing of 136, the first sits at x =
        // -136, then 0 and 136.
        localPos.x = -((i - 1) * 0.5f * m_itemSpace);
        for(i = 0; i < m_itemIcons.Count; i++) {
            m_itemIcons[i].SetPosition(localPos);
            localPos.x += m_itemSpace;        
        }         
    }

    protected override bool UseGoldItem(ItemButton gold_Item) {
        GOLD_ITEM item = (GOLD_ITEM)gold_Item.ItemIdx;
        switch(item) {
            case GOLD_ITEM.BOOST_100:
                PlayerManager.Instance.ItemBoost(100);
                PlayInfo.m_usingItemSkipBoost = true;
                break;
        }
        m_itemIcons.Remove(gold_Item);
        // Destroys every remaining start button, not only the one clicked, ending the choice.
        Relese();
        return true;
    }

    protected override bool UseSkill(ItemButton skill_Item) {     
        SKILL item = (SKILL)skill_Item.SkillIdx;
        switch(item) {
            case SKILL.BOOST_100:
                PlayerManager.Instance.ItemBoost(100);
                PlayInfo.m_usingSkipBoost = true;
                break;
        }
        m_itemIcons.Remove(skill_Item);
        Relese();
        return true;
    }
}
