using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
  /// <summary>
  /// Event args passed when a custom native template ad is loaded.
  /// </summary>
  public class CustomNativeEventArgs : EventArgs
  {
    /// <summary>
    /// Gets the custom native template ad that was loaded.
    /// </summary>
    public CustomNativeTemplateAd nativeAd { get; set; }
  }
}
