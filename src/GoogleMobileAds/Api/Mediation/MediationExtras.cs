using System.Collections.Generic;

namespace GoogleMobileAds.Api.Mediation {
    /// <summary>
    /// Base class that retains the common members of a mediation extra builder.
    /// </summary>
    public abstract class MediationExtras {
        /// <summary>
        /// Each subclass names its native extras builder class for Android and for iOS.
        /// </summary>
        public abstract string AndroidMediationExtraBuilderClassName { get; }
        public abstract string IOSMediationExtraBuilderClassName { get; }

        protected MediationExtras() { }

        // A dictionary that contains the Name-Value pair of the extra.
        public Dictionary<string, string> Extras { get; protected set; }
    }
}
