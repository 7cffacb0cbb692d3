using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum presenting the different types of native ads.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Custom native template.
        /// </summary>
        CustomTemplate
    }
}
