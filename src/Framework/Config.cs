/// <summary>
/// Static settings with defaults: zero banner and notch heights, and isIAP set to true.
/// </summary>
public static class Config
{
    public static float BannerHeight = 0f;
    public static float NotchHeight = 0f;
    public static bool isIAP = true;
}
