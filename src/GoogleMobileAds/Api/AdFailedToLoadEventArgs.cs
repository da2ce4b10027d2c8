using GoogleMobileAds.Common;
using System;

namespace GoogleMobileAds.Api {
    /// <summary>
    /// Event args passed in when an ad fails to load.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs {
        /// <summary>
        /// Gets the error message the ad failed to load with.
        /// </summary>
        public string Message { get; set; }
    }
}
