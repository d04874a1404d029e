// Stand-in for the ad SDK: the types that src/GoogleMobileAds names. No ad service stands behind
// them.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
