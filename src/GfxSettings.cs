/*
 * Gives the screen size through one shared instance that is created on first use; each call reads
 * Screen.width or Screen.height again.
 */
using UnityEngine;

public class GfxSettings
{
    private static GfxSettings instance;

    public static GfxSettings Instance()
    {
        if (instance == null)
            instance = new GfxSettings();
        return instance;
    }

    public int GetScreenWidth()
    {
        return Screen.width;
    }

    public int GetScreenHeight()
    {
        return Screen.height;
    }
}
