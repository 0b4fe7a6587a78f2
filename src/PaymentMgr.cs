/*
 * Grants the result of an in-app purchase. Each purchase method sends a gold or no-ads update to
 * DBManager and registers a callback. On success the callback updates local state and shows a
 * confirmation, and in both outcomes it writes a purchase log. SkuName and OrderID are set from
 * outside before a purchase and are read only into those log entries. m_updateIdx carries the
 * chosen gold tier from the purchase call to DateBaseUpdateCallBack.
 */
using UnityEngine;

public class PaymentMgr : MonoBehaviour
{
    /// <summary>
    /// Gold granted per tier; PAYMENT values are cast and used as indices here, so they must fall
    /// in 0 to 3.
    /// </summary>
    readonly int[] payMoney = new int[]{10000, 50000, 100000,250000}; 

    private int m_updateIdx;

    private string m_skuName;
    public string SkuName
    {
        set { m_skuName = value; }
    }

    private string m_orderID;
    public string OrderID
    {
        set
        {
            m_orderID = value;
        }
    }

    public void TraingMoney01()
    {
        // Remembered so the callback can look up the same amount for local gold, the popup and the
        // log.
        m_updateIdx = (int)PAYMENT.LEVEL_1;
        DBManager.Instance.updateMoney(UserInfo.socialD, payMoney[m_updateIdx]);
        DBManager.Instance.WaitCallBackFnc = DateBaseUpdateCallBack;
        GooglePlay.Instance.UpdateAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
    }

    public void TraingMoney02()
    {
        m_updateIdx = (int)PAYMENT.LEVEL_2;
        DBManager.Instance.updateMoney(UserInfo.socialD, payMoney[m_updateIdx]);
        DBManager.Instance.WaitCallBackFnc = DateBaseUpdateCallBack;
        GooglePlay.Instance.UpdateAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
    }

    public void TraingMoney03()
    {
        m_updateIdx = (int)PAYMENT.LEVEL_3;
        DBManager.Instance.updateMoney(UserInfo.socialD, payMoney[m_updateIdx]);
        DBManager.Instance.WaitCallBackFnc = DateBaseUpdateCallBack;
        GooglePlay.Instance.UpdateAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
    }

    public void TraingMoney04()
    {
        m_updateIdx = (int)PAYMENT.LEVEL_4;
        DBManager.Instance.updateMoney(UserInfo.socialD, payMoney[m_updateIdx]);
        DBManager.Instance.WaitCallBackFnc = DateBaseUpdateCallBack;
        GooglePlay.Instance.UpdateAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
    }

    public void TraingNoAds()
    {
        DBManager.Instance.UpdateAds(UserInfo.socialD,1);
        DBManager.Instance.WaitCallBackFnc = NoAdsDatBaseUpdateCallBack;
        GooglePlay.Instance.UpdateAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
    }

    /// <summary>
    /// The log entry records amount 0 for the no-ads purchase and appends .true or .false to the
    /// order ID according to the outcome.
    /// </summary>
    void NoAdsDatBaseUpdateCallBack(bool bSuccess, string strValue)
    {
        if (bSuccess)
        {
            UI_popupManager.Instance.OpenPopUP(UI_popupManager.POPUP.MESSAGE);
            UI_popupManager.Instance.AlertMassege("구매가 완료 되었습니다.");
            UserInfo.bNoAds = true;
            // Re-runs menu initialisation so the menu reflects bNoAds now being set.
            MenuMgr.Instance.m_uiMenu.Init();
            DBManager.Instance.InsertLog(UserInfo.socialD, UserInfo.userName, m_skuName, 0, m_orderID + ".true");
        }
        else
        {
            DBManager.Instance.InsertLog(UserInfo.socialD, UserInfo.userName, m_skuName, 0, m_orderID + ".false");
        }
    }

    void DateBaseUpdateCallBack( bool bSuccess, string strValue)
    {
        if (bSuccess)
        {
            // Local gold is raised by the same tier amount that was sent to the server, and only
            // after the server reports success.
            UserInfo.GoldUpdate(payMoney[m_updateIdx]);
            MenuMgr.Instance.m_shopMgr.GoldUIUpdate();

            UI_popupManager.Instance.OpenPopUP(UI_popupManager.POPUP.MESSAGE);
            UI_popupManager.Instance.AlertMassege(payMoney[m_updateIdx].ToString() + " Gold의 결제가\n 완료 되었습니다.");
            DBManager.Instance.InsertLog(UserInfo.socialD, UserInfo.userName, m_skuName , payMoney[m_updateIdx], m_orderID + ".true");
        }
        else
        {
            DBManager.Instance.InsertLog(UserInfo.socialD, UserInfo.userName, m_skuName , payMoney[m_updateIdx], m_orderID +".false");
        }
    }
}
