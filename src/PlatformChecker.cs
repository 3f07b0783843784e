/*
 * Returns Android when the engine runs on Android, and Other on any other platform.
 */
using UnityEngine;

public class PlatformChecker
{
    public static PlatformTypes PlatformType
    {
        get { return Application.platform == RuntimePlatform.Android ? PlatformTypes.Android : PlatformTypes.Other; }
    }
}
