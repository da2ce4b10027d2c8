// Stand-in for the mobile ad SDK's client side: the factory MobileAds looks up by name, and the
// client it gives, which records and prints the app id it is started with.
using UnityEngine;

namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        void Initialize(string appId);
    }
}

namespace GoogleMobileAds
{
    public class GoogleMobileAdsClientFactory
    {
        public static Common.IMobileAdsClient MobileAdsInstance() => new Client();

        class Client : Common.IMobileAdsClient
        {
            public void Initialize(string appId) { Api.AdService.Record("initialized with app id " + appId); }
        }
    }
}
