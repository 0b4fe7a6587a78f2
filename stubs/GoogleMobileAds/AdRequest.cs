// Stand-in for Google Mobile Ads' ad request (GoogleMobileAds.Api.AdRequest and its Builder): carries
// nothing, since the ad stand-in needs no targeting.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest() { }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
