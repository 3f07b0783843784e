using UnityEngine;

/// <summary>
/// The user's settings, kept in PlayerPrefs so that the next start sees them once saved.
/// </summary>
public class User
{
    public static bool UsesSocial
    {
        get { return PlayerPrefs.GetInt("USES_SOCIAL", 0) == 1; }
        set { PlayerPrefs.SetInt("USES_SOCIAL", value ? 1 : 0); }
    }

    /// <summary>On until turned off.</summary>
    public static bool IsSoundEnabled
    {
        get { return PlayerPrefs.GetInt("SOUND_ENABLED", 1) == 1; }
        set { PlayerPrefs.SetInt("SOUND_ENABLED", value ? 1 : 0); }
    }

    /// <summary>On until turned off.</summary>
    public static bool IsVoiceEnabled
    {
        get { return PlayerPrefs.GetInt("VOICE_ENABLED", 1) == 1; }
        set { PlayerPrefs.SetInt("VOICE_ENABLED", value ? 1 : 0); }
    }

    public static void Save()
    {
        PlayerPrefs.Save();
    }
}
