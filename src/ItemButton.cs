/*
 * A clickable icon that shows an item or skill sprite and a remaining-use count. It asks its owner
 * through ClickCallBack whether a click used one up. The owner sets the index and count after
 * creating the button. Click then lowers the count on a true result and destroys the button once
 * no uses remain.
 */
using UnityEngine;

public class ItemButton : MonoBehaviour {
    public delegate bool FncPointer(ItemButton item);
    public FncPointer ClickCallBack;

    [SerializeField]
    private UISprite m_icon;
    [SerializeField]
    private UILabel m_countLable;

    /// <summary>
    /// SkillIdx and ItemIdx share this field, so the setter that ran last decides which icon table
    /// the sprite came from. SkillIdx reads skill_IconName at value - 1, while ItemIdx reads
    /// item_IconName at value directly.
    /// </summary>
    private int m_itemIdx;
    public int SkillIdx {
        get { return m_itemIdx; }
        set {
            m_itemIdx = value;
            m_icon.spriteName = ItemIconName.skill_IconName[value - 1];
        }
    }
    public int ItemIdx {
        get { return m_itemIdx; }
        set {
            m_itemIdx = value;
            m_icon.spriteName = ItemIconName.item_IconName[value];
        }
    }

    private int m_itemLength;
    public int ItemLength {
        get { return m_itemLength; }
        set {
            m_itemLength = value;
            if(null != m_countLable) {
                // Value must be 1 to 5, since it indexes countStr at value - 1. A count of 1 shows
                // an empty label and 3 shows "x 3".
                m_countLable.text = countStr[value - 1];
            }
        }
    }
    readonly string[] countStr = new string[] { string.Empty, "x 2", "x 3", "x 4", "x 5" };
    
    public void Click() {                
        if(GameManager.Instance.GameState == GAME_STATE.PLAY &&
           PlayerManager.Instance.State != PLAYER_STATE.BOOST) {
            if(ClickCallBack != null) {
                // A false return leaves the count and the button untouched, so the same item can
                // be tried again later.
                if(ClickCallBack(this)) {
                    m_itemLength--;
                    if(m_itemLength < 1) {
                        Destroy(gameObject);
                    } else if(null != m_countLable) {
                        m_countLable.text = countStr[m_itemLength - 1];
                    }
                }
            } else {
                // With no owner callback attached, a click in play simply removes the button.
                Destroy(gameObject);
            }
        }
    }  

    private Transform m_myTrs;
    public void SetPosition(Vector3 localPos) {
        if(null == m_myTrs)
            m_myTrs = transform;
        m_myTrs.localPosition = localPos;
    }
}
