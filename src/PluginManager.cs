public class PluginManager
{
    public static SocialManager social = new SocialManager();

    /// <summary>True while a rewarded video is shown.</summary>
    public static bool videoShow = false;
}
