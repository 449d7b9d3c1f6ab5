/// <summary>
/// Identifier strings for the ad and tracking plugins, with a separate constant for Android and for
/// iOS under each service and ad format.
/// </summary>
public class PLUGIN_ID
{
    // internet intersitial
    public const string ADMOB_ANDROID_INTERSTITIAL = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";
    public const string ADMOB_IOS_INTERSTITIAL = "";

    // banner
    public const string ADMOB_ANDROID_BANNER = "";
    public const string ADMOB_IOS_BANNER = "";


    public const string APPODEAL_ANDROID_ID = "YOUR_APPODEAL_ANDROID_ID";
    public const string APPODEAL_IOS_ID = "";

    public const string KOCHAVA_ANDROID_ID = "YOUR_KOCHAVA_ANDROID_ID";
    public const string KOCHAVA_IOS_ID = "";
}
