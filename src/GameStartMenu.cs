/*
 * Pre-game item shop popup. It builds one ItemView per row of TableData.m_itemTable in a grid and
 * lets the player toggle items while keeping a running gold total. When the game starts, it
 * charges that total through DBManager and then loads the game scene. ClickBuy and ClickRealse
 * keep m_currUserGold and m_itemBuy in step. GoGo reads both, then waits through AdLoadWait on
 * m_dbSendBool until GoldUpdateCallBack confirms the server update, after which SendFinish loads
 * the scene and deducts the gold locally. Enable resets all selection state each time the popup
 * opens.
 */
using UnityEngine;

public class GameStartMenu : UI_popupInterface
{
    [SerializeField]
    private GameObject m_itemViewPrefab;

    [SerializeField]
    private Transform  m_itemViewPivot;
    [SerializeField]
    private int m_xMax = 3;
    [SerializeField]
    private float m_xSpace;
    [SerializeField]
    private float m_ySpace;

    /// <summary>
    /// Selection flag per item index; the same index is the id passed to ClickBuy and the value
    /// cast to GOLD_ITEM.
    /// </summary>
    private bool[] m_itemBuy;

    private ItemView[] m_itemView;
    private int m_itemLength;

    [SerializeField]
    private UILabel m_commentLabel;

    /// <summary>
    /// Sum of gold for the currently selected items, not the player's balance; Enable resets it to
    /// 0.
    /// </summary>
    private int m_currUserGold;

    /// <summary>
    /// Set on the first GoGo call, so repeated presses cannot send the gold update twice until
    /// Enable clears it.
    /// </summary>
    private bool m_clickStart; 

    /// <summary>
    /// ItemTable 리스트 기반으로 초기화
    /// </summary>
    void InitItemList()
    {
	    m_itemLength = TableData.m_itemTable.Count;
		
	    m_itemView = new ItemView[m_itemLength];
	    m_itemBuy = new bool[m_itemLength];
	
	    for( int i = 0; i < m_itemLength; i++)
	    {
		    m_itemView[i] = CreatIcon();
		    // Index i is handed to SetIcon, so view order follows table order.
		    m_itemView[i].SetIcon(i);
            m_itemView[i].StartMenu = this;
            m_itemView[i].Enable();
		    m_itemBuy[i] = false;
	    }
	    RePosition();
    }


    ItemView CreatIcon()
    {
	    GameObject itemObj = ( GameObject )Instantiate(m_itemViewPrefab);
	    Transform itemTrs = itemObj.transform;
	    // The icon is parented first and then has its local position, rotation and scale reset, so
	    // it sits exactly on the pivot until RePosition moves it.
	    itemTrs.parent = m_itemViewPivot;
	
	    itemTrs.localPosition = Vector3.zero;
	    itemTrs.localRotation = Quaternion.identity;
	    itemTrs.localScale = Vector3.one;
	
	    return itemObj.GetComponent<ItemView>();
    }

    /// <summary>
    /// 아이템 icon 위치 조정
    /// </summary>
    void RePosition()
    {
	    Vector3 position = Vector3.zero;
	    float startX = 0;
	
	    // Centres a row of m_xMax icons on the pivot: with m_xMax 3 and m_xSpace 100, startX is
	    // -100 and the row lands at -100, 0 and 100.
	    startX = -((m_xMax - 1) * 0.5f * m_xSpace);
	    position.x = startX;
	    for ( int i = 0; i < m_itemLength; i++ )
	    {
		    m_itemView[i].SetLocalPos(position);
    		
		    // After the last column (index 2, 5 and so on when m_xMax is 3), x returns to startX
		    // and y drops one row by m_ySpace.
		    if( i %m_xMax == m_xMax -1 )
		    {
			    position.x = startX;
			    position.y -= m_ySpace;
		    }
		    else 
		    {
			    position.x += m_xSpace;
		    }
	    }
    }

    public bool ClickBuy( int id ,int gold)
    {
        bool bBuy = true;
        int userMoney = UserInfo.Gold;
        // The item's description is shown first and is overwritten below only when the purchase is
        // refused.
        m_commentLabel.text = TextStorage.item_comment[id];
        // The price is added before checking, so the test compares the total of all selected items
        // against the balance; every refusal branch subtracts it back.
        m_currUserGold += gold;

        // Example: with a balance of 500, 300 already selected and a new price of 250, the total
        // is 550 > 500, so the item stays unselected and the total returns to 300.
        if (m_currUserGold > userMoney)
        {
            bBuy = false;
            m_currUserGold -= gold;
            m_commentLabel.text = "소지금이 부족합니다";
        }
        else if (CheckRecovery(id))
        {
            bBuy = false;
            m_currUserGold -= gold;
            m_commentLabel.text = "체력'1'의 캐릭터는 사용할수 없습니다";
        }
        else if (CheckCharacterSkill(id))
        {
            bBuy = false;
            m_currUserGold -= gold;
            m_commentLabel.text = "캐릭터의 스킬이 존재합니다";
        }

        // A refused purchase also clears the flag, so that item is not passed to PlayItemInven in
        // GoGo.
        m_itemBuy[id] = bBuy;
        return bBuy;
    }

    /// <summary>
    /// 상점에서 아이템을 구매하면
    /// 강제적으로 Recovery Item 사용
    /// 체력이 0인 캐릭터는 Recovery Item 사용 x
    /// </summary>
    /// <param name="itemID">아이템 ID</param>
    /// <returns>true :체력이 0인 캐릭터는</returns>
    bool CheckRecovery(int itemID)
    {
        bool bthLife = false;
        GOLD_ITEM item =(GOLD_ITEM) itemID;
        // Only the recovery item is checked; it is refused when the chosen character's table Life
        // is 0.
        if (item == GOLD_ITEM.RECOVERY)
        {
            if (TableData.m_characterTable[UserInfo.characterID].Life == 0)
            {
                bthLife = true;
            }
        }
        return bthLife;
    }

    /// <summary>
    /// 선택한 캐릭터에 skill 필드가 있으면
    /// 아이템 사용하지 못하게 변경
    /// </summary>
    bool CheckCharacterSkill(int itemID)
    {
        bool bthSkill =false;
        GOLD_ITEM item = (GOLD_ITEM)itemID;
        SKILL skill = (SKILL)TableData.m_characterTable[UserInfo.characterID].Skill;
        // Only BOOST_100 is checked; it is refused when the chosen character's own skill is
        // already BOOST_100.
        if (item == GOLD_ITEM.BOOST_100)
        {
            bthSkill = (skill == SKILL.BOOST_100);
        }
 
        return bthSkill;
    }


    /// <summary>
    /// Undoes a selection by removing its price from the running total and clearing its flag; the
    /// caller must pass the same gold it passed to ClickBuy.
    /// </summary>
    public void ClickRealse( int id ,int gold)
    {
        m_currUserGold -= gold; 
        m_commentLabel.text = "구매하신 아이템은 현재 게임에서만 적용됩니다";       
        m_itemBuy[id] = false;
    }

    public void GoGo()
    {
        if(!m_clickStart)
        {
            m_clickStart = true;
            // With nothing selected, no server call is made and the scene loads at once.
            if (m_currUserGold == 0)
            {
                MenuMgr.Instance.GoLoadScene();
            }
            else
            {
                GoldUpdateConnect();
                // Cleared before waiting, so AdLoadWait holds until GoldUpdateCallBack sets it
                // true, after which SendFinish runs.
                m_dbSendBool.bValue = false;
                AdLoadWait.Instance.Wait(SendFinish, m_dbSendBool);
                // Selected items are queued for the game now, while the gold update is still
                // pending.
                for (int i = 0; i < m_itemLength; i++)
                {
                    if (m_itemBuy[i])
                    {
                        PlayItemInven.AddItemList(i);
                    }
                }
            }
        }
    }

    private PBool m_dbSendBool = new PBool();
    void GoldUpdateConnect()
    {
        // Sends the selection total as a negative amount to charge the player's stored gold.
        DBManager.Instance.updateMoney(UserInfo.socialD, -m_currUserGold);
        DBManager.Instance.WaitCallBackFnc = GoldUpdateCallBack;;
    }

    void GoldUpdateCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            m_dbSendBool.bValue = true;
        }
        else
        {
            // A failure sends the request again: without a network connection an error popup
            // offers the retry, otherwise GoldUpdateConnect is called again at once.
            if (!UnityToAndroid.isNetworkConn)
            {
                UIConnectState.CreateError(GoldUpdateConnect);
            }
            else
            {
                GoldUpdateConnect();
            }
        }
    }

    void SendFinish()
    {
        MenuMgr.Instance.GoLoadScene();
        // Local gold is reduced only after the server update has succeeded.
        UserInfo.GoldUpdate(-m_currUserGold);
    }

    public override bool Enable()
    {
	    // The first opening builds the item views; later openings re-enable the existing views and
	    // drop earlier selections.
	    if( m_itemView == null )
	    {
		    InitItemList();
	    }
	    else
	    {
		    for( int i = 0; i < m_itemLength; i++ )
		    {
                m_itemView[i].Enable();
			    m_itemBuy[i] = false;
		    }
	    }
        m_currUserGold = 0;
        m_commentLabel.text = "구매하신 아이템은 현재 게임에서만 적용됩니다";
        // Clears items queued by a previous visit, so only this visit's purchases reach the game.
        PlayItemInven.ClearList();
        m_object.SetActive(true);
        m_ani.Play("boardAnimation");
        m_clickStart = false;

        return true;
    }
    public override void Disable()
    {
        // Only starts the closing animation; the object is hidden in UnView.
        m_ani.Play("boardEnd");
    }

    protected override void View(){}
    protected override void UnView()
    {
        m_object.SetActive(false);
    }
}
