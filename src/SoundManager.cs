using FMOD.Studio;

public class SoundManager
{
    private static SoundManager instance;

    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
                instance = new SoundManager();
            return instance;
        }
    }

    /// <summary>
    /// A one-shot tap sound, only when sound is on.
    /// </summary>
    public void PlayGUITap()
    {
        if (!User.IsSoundEnabled)
            return;
        EventInstance tap = new EventInstance("event:/gui/tap");
        tap.start();
        tap.release();
    }
}
