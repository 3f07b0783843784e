using UnityEngine;

/// <summary>
/// Main interface for android plugin
/// </summary>
public class ZalderexPlugin
{
    private static AndroidJavaObject playerActivityContext;
    private static AndroidJavaObject testobj = null;
    private static int retval = 0;


    /// <summary>
    /// Only the first call queries the plugin; once testobj is set, later calls skip the block and
    /// return the answer it gave.
    /// </summary>
    public static bool IsOldInstall()
    {
        AndroidJavaClass cls;
        // The plugin is a singleton so we just need to call it once.
        if (testobj == null)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                playerActivityContext = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            using (cls = new AndroidJavaClass("com.zalderex.zalderexplugin.Bridge"))
            {
                if (cls != null)
                {
                    testobj = cls.CallStatic<AndroidJavaObject>("instance");
                    testobj.Call("setContext", playerActivityContext);
                    retval = cls.CallStatic<int>("IsOldInstall");
                }
            }
        }
        // Only a plugin result of exactly 1 counts as an old install.
        return retval == 1;
    }
}
