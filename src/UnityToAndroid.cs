/*
 * Persistent singleton MonoBehaviour that forwards requests to an Android Java plugin class
 * through AndroidJavaClass.CallStatic, passing the current activity. Each bridge method runs init
 * lazily while isInit is false, then makes its call inside a try/catch that only logs, so failures
 * never throw into game code. Update polls NetworkChecked on unscaled time while checkConnect is
 * true. isNetwork and isPush take string flags, where anything other than "0" means true, and
 * store them in static fields.
 */
using UnityEngine;

public class UnityToAndroid : MonoBehaviour {

    private const string ZERO_STR = "0";

    private const float checkTime = 0.1f;

    private static UnityToAndroid instance = null;

    private AndroidJavaClass jc;
    private AndroidJavaObject curActivity;

    private AndroidJavaClass firstPluginJc;

    /// <summary>
    /// Static switch for the polling in Update; setting it false stops further NetworkChecked calls
    /// from there.
    /// </summary>
    public static bool checkConnect = true;

    /// <summary>
    /// Within this class, only isNetwork writes it; it stays false until that method first runs.
    /// </summary>
    public static bool isNetworkConn = false;

    /// <summary>
    /// Stays false after a failed init, so the next bridge call tries init again.
    /// </summary>
    private bool isInit = false;

    private float m_netWorkCheck = 0;




    /// <summary>
    /// Falls back to a scene search when no instance has registered yet, such as before Awake; it
    /// returns null when none exists.
    /// </summary>
    public static UnityToAndroid getInst()
    {
        if( null == instance )
        {
            instance = FindObjectOfType( typeof( UnityToAndroid ) ) as UnityToAndroid;
        }
        return instance;
    }

    void Awake()
    {
        // A second copy, such as one from reloading the scene that holds it, destroys its whole
        // GameObject, so only the first copy survives across loads.
        if( null != instance )
        {
            Destroy( this.gameObject );
        }
        else
        {
            instance = this;
            DontDestroyOnLoad( this.gameObject );
        }
    }

	// Update is called once per frame
    void Update()
    {

        if (checkConnect == true)
        {
            // Unscaled time keeps the poll running even while Time.timeScale is 0.
            m_netWorkCheck += Time.unscaledDeltaTime;

            if (m_netWorkCheck > checkTime)
            {
                // Resetting to 0 drops the overshoot, so with 0.03 s frames the check fires on
                // every 4th frame (0.12 s).
                m_netWorkCheck = 0;

                NetworkChecked();
            }
        }
	}

    private void init()
    {

        try
        {
            // The usual Unity route to the running Android activity, which every plugin call
            // receives as its first argument.
            jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            curActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

            firstPluginJc = new AndroidJavaClass("com.pelmeria.trainingcenter.AndroidToUnity");

            isInit = true;
        }
        catch (System.Exception e)
        {
            Debug.Log("UnityToAndroid Class error : " + e.Message);
            // Until init succeeds, firstPluginJc stays null, so each bridge call's CallStatic
            // throws a NullReferenceException that its catch logs.
            isInit = false;
        }

    }

    public void HomepageMove()
    {

        if (!isInit)
        {
            init();
        }

        try
        {
            // Like most bridge methods below, it names one static Java method and passes only the
            // activity.
            firstPluginJc.CallStatic("CallHomepageMove", curActivity);
        }
        catch (System.Exception e)
        {
            Debug.Log("HomepageMove : " + e.Message);
        }
    }

    public void NanooMove()
    {

        if (!isInit)
        {
            init();
        }

        try
        {
            firstPluginJc.CallStatic("CallNanooMove", curActivity);
        }
        catch (System.Exception e)
        {
            Debug.Log("NanooMove : " + e.Message);
        }
    }

    public void RalvefenEventMove()
    {
        if (!isInit)
        {
            init();
        }

        try
        {
            firstPluginJc.CallStatic("CallRalvefenEventMove", curActivity);
        }
        catch (System.Exception e)
        {
            Debug.Log("CallRalvefenEventMove : " + e.Message);
        }
    }

    public void StarbucksEventMove()
    {
        if (!isInit)
        {
            init();
        }

        try
        {
            firstPluginJc.CallStatic("CallStarbucksEventMove", curActivity);
        }
        catch (System.Exception e)
        {
            Debug.Log("StarbucksEventMove : " + e.Message);
        }
    }

    public void RenreviaMove()
    {
        if (!isInit)
        {
            init();
        }

        try
        {
            firstPluginJc.CallStatic("CallRenreviaMove", curActivity);
        }
        catch (System.Exception e)
        {
            Debug.Log("RenreviaMove : " + e.Message);
        }
    }

    public void MarketMove()
    {
        if (!isInit)
        {
            init();
        }

        try
        {
            firstPluginJc.CallStatic("CallMarketMove", curActivity);
        }
        catch (System.Exception e)
        {
            Debug.Log("MarketMove : " + e.Message);
        }
    }

    public void WebViewActivate()
    {
        if (!isInit)
        {
            init();
        }

        try
        {
            firstPluginJc.CallStatic("CallWebview", curActivity);
        }
        catch (System.Exception e)
        {
            Debug.Log("WebViewActivate : " + e.Message);
        }
    }

    public void NotificationView()
    {
        if (!isInit)
        {
            init();
        }

        try
        {
            firstPluginJc.CallStatic("CallNotificationView", curActivity);
        }
        catch (System.Exception e)
        {
            Debug.Log("NotificationView : " + e.Message);
        }
    }

    public void ShareActivate()
    {
        if (!isInit)
        {
            init();
        }

        try
        {
            firstPluginJc.CallStatic("CallShare", curActivity);
        }
        catch (System.Exception e)
        {
            Debug.Log("ShareActivate : " + e.Message);
        }
    }

    public void ShareScreenShotActivate()
    {
        if (!isInit)
        {
            init();
        }

        try
        {
            firstPluginJc.CallStatic("CallScreenShotShare", curActivity);
        }
        catch (System.Exception e)
        {
            Debug.Log("ShareScreenShotActivate : " + e.Message);
        }

    }



    public void KakaoLinkActivate()
    {
        if (!isInit)
        {
            init();
        }

        try
        {
            // Unlike the others, this Java method name does not begin with Call.
            firstPluginJc.CallStatic("sendKakaoTalkLink", curActivity);
        }
        catch (System.Exception e)
        {
            Debug.Log("KakaoLinkActivate : " + e.Message);
        }
    }

    public void NetworkChecked()
    {
        if (!isInit)
        {
            init();
        }

        try
        {
            // CallStatic returns nothing here, so this sets no field; isNetworkConn changes only
            // through isNetwork.
            firstPluginJc.CallStatic("CallNetworkConnection", curActivity);
        }
        catch (System.Exception e)
        {
            Debug.Log("NetworkChecked : " + e.Message);
        }
    }

    public void SetLog(string strMsg)
    {
        Debug.Log(strMsg);
    }

    public void isNetwork(string conn)
    {

        // Exact string comparison: "1" or any other text counts as connected, and only exactly "0"
        // clears the flag.
        if (conn != ZERO_STR)
            isNetworkConn = true;
        else
            isNetworkConn = false;
    }

    /// <summary>
    /// 푸시로 실행된 경우 기기가 "1" 을 보낸다.
    /// </summary>
    public void isPush(string push)
    {

        // Same rule as isNetwork, but it writes UserInfo.m_inPush.
        if (push != ZERO_STR)
            UserInfo.m_inPush = true;
        else
            UserInfo.m_inPush = false;
    }

    /// <summary>
    /// 상품 결제 요청. 결제 결과(SkuName, OrderID, TraingMoney01~04/TraingNoAds)는 결제 호스트가 PaymentMgr 로 보낸다.
    /// </summary>
    public void Purchase(string sku)
    {
        if (!isInit)
        {
            init();
        }

        try
        {
            // The only bridge call with a second argument: the sku string, passed after the
            // activity.
            firstPluginJc.CallStatic("CallPurchase", curActivity, sku);
        }
        catch (System.Exception e)
        {
            Debug.Log("Purchase : " + e.Message);
        }
    }

}
