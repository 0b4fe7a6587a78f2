// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): its ad service runs only on a phone;
// here, as Unity's does off a phone, it says the device is not supported, so no ad is ever ready.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public static class Advertisement
    {
        private static bool m_initialized;

        public static bool isSupported
        {
            get { return false; }
        }

        public static bool allowPrecache { get; set; }

        public static void Initialize(string appId, bool testMode)
        {
            m_initialized = isSupported;
        }

        // 광고를 받아 둔 구역만 준비됨: 지원되지 않는 기기에서는 없다
        public static bool isReady(string zoneId)
        {
            return m_initialized;
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(ShowResult.Failed);
            }
        }
    }
}
