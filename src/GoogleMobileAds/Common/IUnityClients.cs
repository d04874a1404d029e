using System.Collections.Generic;
using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common {
  // Unity ad loader client.
  public interface IAdLoaderClient
  {
    // This event is raised when an ad has failed to load. It provides access to the error which
    // occured while loading the ad.
    event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

    // This event is raised when a Custom Native Template ad is loaded. Use this event to receive
    // the ad and display its contents when it arrives.
    event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

    /// <summary>
    /// Returns nothing. The outcome arrives through OnAdFailedToLoad or
    /// OnCustomNativeTemplateAdLoaded, so handlers should be subscribed before calling. A handler
    /// added after an event is raised does not receive it.
    /// </summary>
    void LoadAd(AdRequest request);
  }

  // Unity custom native template client.
  public interface ICustomNativeTemplateClient
  {
    // Returns the ad template ID.
    string GetTemplateId();

    // Returns an Image as an array of bytes given its asset name. The receiver should call
    // the RecordImpression() method after this happens.
    byte[] GetImageByteArray(string key);

    // Returns the names of all the available assets.
    List<string> GetAvailableAssetNames();

    // Returns the string value of an asset given its name. The receiver should call the
    // RecordImpression() method after this happens.
    string GetText(string key);

    // Called by the observer of this custom native ad when one of its custom clickable assets
    // are clicked.
    void PerformClick(string assetName);

    // This method needs to be called when an impression has been recorded.
    void RecordImpression();
  }

  // Unity mobile ads client.
  public interface IMobileAdsClient
  {
    // Initialize using specified app ID.
    void Initialize(string appId);

    // Set the global ad player Volume.
    void SetApplicationVolume(float volume);

    // Set the ad player mute status.
    void SetApplicationMuted(bool muted);

    // Set the pause status when the application goes running on background (iOS only).
    void SetiOSAppPauseOnBackground(bool pause);
  }
}
