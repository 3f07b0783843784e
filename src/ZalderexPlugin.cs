using UnityEngine;

/// <summary>
/// Main interface for android plugin
/// </summary>
public class ZalderexPlugin
{
    private static AndroidJavaObject playerActivityContext;
    private static AndroidJavaObject bridge = null;
    private static int oldInstallResult = 0;


    /// <summary>
    /// Only the first call queries the plugin; once bridge is set, later calls skip the block and
    /// return the answer it gave.
    /// </summary>
    public static bool IsOldInstall()
    {
        // The plugin is a singleton so we just need to call it once.
        if (bridge == null)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                playerActivityContext = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            using (AndroidJavaClass cls = new AndroidJavaClass("com.zalderex.zalderexplugin.Bridge"))
            {
                if (cls != null)
                {
                    bridge = cls.CallStatic<AndroidJavaObject>("instance");
                    bridge.Call("setContext", playerActivityContext);
                    oldInstallResult = cls.CallStatic<int>("IsOldInstall");
                }
            }
        }
        // Only a plugin result of exactly 1 counts as an old install.
        return oldInstallResult == 1;
    }
}
