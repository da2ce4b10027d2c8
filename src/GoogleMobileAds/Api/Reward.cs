using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api {
    /// <summary>
    /// Event arguments passed in when a user earned a reward.
    /// </summary>
    public class Reward : EventArgs {
        /// <summary>
        /// Gets the type of the reward earned.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets the amount of the reward earned.
        /// </summary>
        public double Amount { get; set; }
    }
}
