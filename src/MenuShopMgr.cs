/*
 * Shows the gold total and buys characters with gold. BuyCurrCharacter reads the character shown
 * in the view. If that character isn't owned, it opens a confirm popup: when gold is enough the
 * popup buys through ConfirmBuyCharacter, and when it is short the popup opens the payment popup.
 * When the server replies "0", the price is deducted locally, the owned list and the view are
 * updated, and MenuMgr.CharacterChange switches to the new character.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//골드 상점 관리

/*
 * 캐릭터 구매
 */
public class MenuShopMgr : MonoBehaviour 
{
    //전체 골드 출력 
    [SerializeField]
    private UILabel m_goldLabel;

    private int m_currBuyChrId;
    private int m_currBuyPrice;

    //골드 표시 업데이트
    public void GoldUIUpdate()
    {
        m_goldLabel.text = UserInfo.Gold.ToString();
    }

    //보유 하지 않은 캐릭터의 경우 상점으로 이동시. 골드로 구매 여부 확인.
    public void BuyCurrCharacter()
    {

        m_currBuyChrId = MenuMgr.Instance.m_uiMenu.m_charcterVeiw.CurrCharacterID;

        // An already-owned character falls through with no popup.
        if (!CheckHaveCharacter(m_currBuyChrId))
        {
            //캐릭터 가격
            m_currBuyPrice = TableData.m_characterTable[m_currBuyChrId].Price;

            //골드 체크
            if (UserInfo.Gold >= m_currBuyPrice)
            {
                UI_popupManager.Instance.OpenPopUP(UI_popupManager.POPUP.CONFIRM);
                UI_popupManager.Instance.ConfirmMessage(m_currBuyPrice + " Gold로\n 구매하시겠습니까", ConfirmBuyCharacter);
            }
            else 
            {
                UI_popupManager.Instance.OpenPopUP(UI_popupManager.POPUP.CONFIRM);
                // Example: a price of 3000 with 1200 gold shows 1800 as the shortfall.
                UI_popupManager.Instance.ConfirmMessage((m_currBuyPrice - UserInfo.Gold) + " Gold가 부족합니다\n 충전하시겠습니까", ConfirmCash);
            }
        }
    }

    //캐릭터 구매 확인
    public void ConfirmBuyCharacter() 
    {
        //구매 정보 전송
        DBManager.Instance.UpdateBuyCharacter(UserInfo.socialD, m_currBuyChrId, -m_currBuyPrice);
        // The price is sent negated as the gold change; the reply goes to InsertFinishCallBack,
        // and a lost connection retries this whole method.
        DBManager.Instance.WaitCallBackFnc = InsertFinishCallBack;
    }
    public void ConfirmCash() 
    {
        MenuMgr.Instance.m_uiMenu.PaymentPopup();
    }

    //저장이 끝난 다음 콜백
    private void InsertFinishCallBack(bool bSuccess, string strValue)
    {
        if (bSuccess)
        {
            // Success needs both a successful call and the string "0"; any other value counts as a
            // failed purchase and leaves gold unchanged.
            if ("0" == strValue)
            {
                UserInfo.GoldUpdate(-m_currBuyPrice);

                //골드 UI업데이트
                GoldUIUpdate();
                //보유 리스트 업데이트
                UpdateChracterList();

                //UI 패스 연결
                MenuMgr.Instance.IsBuyCharacter = true;
                // CharacterChange sends a second database request and takes over WaitCallBackFnc,
                // so the bought character becomes the selected one.
                MenuMgr.Instance.CharacterChange(m_currBuyChrId);


                UI_popupManager.Instance.OpenPopUP(UI_popupManager.POPUP.MESSAGE);
                UI_popupManager.Instance.AlertMassege("구매가 완료 되었습니다.");
				
				GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_CHARACTER_BUY"); //구글업적
            }
            else
            {
                UI_popupManager.Instance.OpenPopUP(UI_popupManager.POPUP.MESSAGE);
                UI_popupManager.Instance.AlertMassege("구매에 실패 했습니다.");
            }
        }
        else if (!UnityToAndroid.isNetworkConn)
        {
            UIConnectState.CreateError(ConfirmBuyCharacter);
        }
        else
        {
            //다이얼로그 출력

            UI_popupManager.Instance.OpenPopUP(UI_popupManager.POPUP.MESSAGE);
            UI_popupManager.Instance.AlertMassege("구매에 실패 했습니다.");
        }
    }

    private void UpdateChracterList()
    {
        int lenght = UserInfo.haveCharacer.Length + 1;
        // Rebuilds the owned array in ascending ID order with the bought ID added. SortedList
        // throws on a duplicate key, so the bought ID must not already be owned, which
        // BuyCurrCharacter checked. Example: owned {0, 3} plus a purchase of 2 gives {0, 2, 3}.
        SortedList<int, int> slist = new SortedList<int, int>();
        int cnt = 0;

        //새로운 캐릭터 리스트업
        for (int i = 0; i < lenght - 1; i++)
        {
            slist.Add(UserInfo.haveCharacer[i], UserInfo.haveCharacer[i]);
        }
        slist.Add(m_currBuyChrId, m_currBuyChrId);

        //정보 갱신
        UserInfo.haveCharacer = new int[lenght];
        foreach (KeyValuePair<int, int> pair in slist)
        {
            UserInfo.haveCharacer[cnt] = pair.Value;
            cnt++;
        }
        slist.Clear();

        //캐릭터 컬러 갱신
        UserInfo.userCharacter[m_currBuyChrId] = true;
        //변동된 정보 update
        MenuMgr.Instance.m_uiMenu.m_menuButtom.InfoUpdate(MenuMgr.Instance.m_uiMenu.m_charcterVeiw.CurrCharacterID);

        //엘레멘트 색상 변경
        MenuMgr.Instance.m_uiMenu.m_charcterVeiw.GetChracterElement(m_currBuyChrId).SetEnable();
    }

    //서버로 부터 받은 캐릭터인지 체크
    private bool CheckHaveCharacter(int chracterID)
    {
        bool haveChr = false;

        for (int i = 0; i < UserInfo.haveCharacer.Length; i++)
        {
            if (UserInfo.haveCharacer[i] == chracterID)
            {
                haveChr = true;
                break;
            }
        }

        // The search is linear; an empty owned array returns false.
        return haveChr;
    }
}
