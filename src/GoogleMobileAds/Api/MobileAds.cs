using GoogleMobileAds.Common;
using System;
using System.Reflection;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This class serves as a wrapper around the mobile ads client and gives easy access to its instance methods.
    /// </summary>
    public class MobileAds
    {
        public MobileAds() { }

        /// <summary>
        /// GoogleMobileAds SDK client class.
        /// </summary>
        private static readonly IMobileAdsClient client = GetMobileAdsClient();

        /// <summary>
        /// Initializes the Unity mobile ads plugin.
        /// </summary>
        /// <param name="appId">The AdMob application ID to use when making ad requests.</param>
        public static void Initialize(string appId)
        {
            // The client is built during static initialization, so a failed lookup makes every use
            // of this class throw TypeInitializationException.
            client.Initialize(appId);
        }

        /// <summary>
        /// Returns the singleton instance of the IMobileAdsClient being used by the plugin.
        /// </summary>
        private static IMobileAdsClient GetMobileAdsClient()
        {
            // The factory is looked up by its assembly-qualified name, since the implementing class is resolved at runtime.
            Type mobileAdsClientType = Type.GetType("GoogleMobileAds.GoogleMobileAdsClientFactory,Assembly-CSharp");
            // Type.GetType and GetMethod return null when the factory or a public static
            // MobileAdsInstance is missing, and the next call then throws a
            // NullReferenceException.
            MethodInfo mobileAdsClientStaticMethod = mobileAdsClientType.GetMethod("MobileAdsInstance", BindingFlags.Static | BindingFlags.Public);

            // The target is null because the method is static.
            return (IMobileAdsClient)mobileAdsClientStaticMethod.Invoke(null, null);
        }
    }
}
