// Stand-in for the Google Mobile Ads Unity plug-in's request and event types (the plug-in is not
// on this machine): only the types src/GoogleMobileAds/Common/IAdLoaderClient.cs names.
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>An ad request; no targeting is set by the game.</summary>
    public class AdRequest
    {
    }

    /// <summary>Sent when an ad fails to load.</summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    /// <summary>Sent when a custom native template ad has loaded.</summary>
    public class CustomNativeEventArgs : EventArgs
    {
    }
}
