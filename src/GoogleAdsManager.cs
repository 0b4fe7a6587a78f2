using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// 구글 전면 광고. 씬 전환에도 남고, 하나를 미리 로드해 두며 보여준 뒤 다음 광고를 로드한다.
/// </summary>
public class GoogleAdsManager : MonoBehaviour
{
    private const string AD_UNIT_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    private static GoogleAdsManager instance = null;
    public static GoogleAdsManager Instance
    {
        get { return instance; }
    }

    // 전면 광고가 로드되어 있는 동안 true (AdLoadWait 가 기다린다)
    public static PBool isLoadInterstitial = new PBool();

    private InterstitialAd m_interstitial;

    void Awake()
    {
        if (null != instance)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            RequestInterstitial();
        }
    }

    private void RequestInterstitial()
    {
        isLoadInterstitial.bValue = false;
        m_interstitial = new InterstitialAd(AD_UNIT_ID);
        m_interstitial.AdLoaded += HandleAdLoaded;
        m_interstitial.AdFailedToLoad += HandleAdFailedToLoad;
        m_interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// 로드된 광고가 없으면 아무것도 하지 않는다.
    /// </summary>
    public void ShowInterstitial()
    {
        if (m_interstitial.IsLoaded())
        {
            m_interstitial.Show();
            RequestInterstitial();
        }
    }

    private void HandleAdLoaded(object sender, System.EventArgs args)
    {
        isLoadInterstitial.bValue = true;
    }

    private void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Interstitial load fail : " + args.Message);
    }
}
