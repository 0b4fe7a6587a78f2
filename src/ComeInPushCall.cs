/*
 * Grants a 500-gold reward when the menu is entered from a push notification. GivePushGold clears
 * the shared flag, hands it to AdLoadWait together with GiveFinish, then sends the gold update.
 * GoldCallBack sets the flag only on success and retries otherwise. GiveFinish then credits the
 * gold locally, refreshes the label, shows the present popup and resumes event startup through
 * MenuMgr.PushInitFinish.
 */
using UnityEngine;

//외부에서 푸시 클릭후 진입 관리

public class ComeInPushCall : MonoBehaviour 
{
    // 골드 송신후 성공여부 체크용
    private PBool m_dbSendBool = new PBool();

    //메인 화면에서 푸시 진입시 클릭시 골드 지급
    public void GivePushGold() 
    {
        m_dbSendBool.bValue = false;

        AdLoadWait.Instance.Wait(GiveFinish, m_dbSendBool);

        GoldConnect();
    }

    private void GoldConnect()
    {
        DBManager.Instance.updateMoney(UserInfo.socialD, 500);

        DBManager.Instance.WaitCallBackFnc = GoldCallBack;
    }

    private void GoldCallBack(bool bSuccess, string msg)
    {
        if (bSuccess)
        {
            m_dbSendBool.bValue = true;
        }
        else if (!UnityToAndroid.isNetworkConn)
        {
            UIConnectState.CreateError(GoldConnect);
        }
        else
        {
            // A failure while the network is up retries at once, with no limit.
            GoldConnect();
        }
    }

    private void GiveFinish()
    {
        UserInfo.GoldUpdate(500);

        //UI Update
        MenuMgr.Instance.m_shopMgr.GoldUIUpdate();

        //팝업 Open
        UI_popupManager.Instance.OpenPopUP(UI_popupManager.POPUP.PRESENT);
        UI_popupManager.Instance.PaymentGold(UI_EventPresent.GOLD.FIVE_HUNDRED, UI_EventPresent.PAYMENT_STATE.PUSH_COME_IN);

        MenuMgr.Instance.PushInitFinish();
    }
}
