using UnityEngine;
using FMOD.Studio;

/// <summary>
/// Runs a game level such as the tutorial; CGame.gameManager holds it meanwhile.
/// </summary>
public class GameManager : MonoBehaviour
{
    private EventInstance music;

    void Start()
    {
        RefreshMusic();
    }

    /// <summary>
    /// The level's music follows User.IsSoundEnabled.
    /// </summary>
    public void RefreshMusic()
    {
        if (User.IsSoundEnabled && music == null)
        {
            music = new EventInstance("event:/music/game");
            music.start();
        }
        else if (!User.IsSoundEnabled && music != null)
        {
            music.stop();
            music.release();
            music = null;
        }
    }
}
