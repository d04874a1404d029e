namespace GoogleMobileAds.Api {
  /// <summary>
  /// Specifies the position of the banner on the screen.
  /// </summary>
  public enum AdPosition {
    // Banner positioned at the top of the screen.
    Top,

    // Banner positioned at the bottom of the screen.
    Bottom,

    // Banner positioned in the top left of the screen.
    TopLeft,

    // Banner positioned in the top right of the screen.
    TopRight,

    // Banner positioned in the bottom left of the screen.
    BottomLeft,

    // Banner positioned in the bottom right of the screen.
    BottomRight,

    // Banner positioned in the center of the screen.
    Center,
  }

  /// <summary>
  /// Specifies the gender of the audience for ad requests.
  /// </summary>
  public enum Gender
  {
    /// <summary>
    /// Audience gender is not specified.
    /// </summary>
    Unknown,

    /// <summary>
    /// Audience is comprised of males.
    /// </summary>
    Male,

    /// <summary>
    /// Audience is comprised of females.
    /// </summary>
    Female
  }

  /// <summary>
  /// Specifies a native ad format to load.
  /// </summary>
  public enum NativeAdType
  {
    /// <summary>
    /// Specifies a native ad format that is composed of assets defined in a custom template.
    /// </summary>
    CustomTemplate
  }
}
