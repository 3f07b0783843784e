using UnityEngine;
using FMOD.Studio;

/// <summary>
/// The start and the scene's root: it holds the menu and popup layers and the gamepad help, opens
/// the menu when the game starts and changes the application level.
/// </summary>
public class CGame : MonoBehaviour
{
    public enum eApplicationLevel { menu, tutorial }

    public static CGame Instance;
    public static MenuLayer menuLayer;
    public static PopupLayer popupLayer;

    /// <summary>Set while a game level runs.</summary>
    public static GameManager gameManager;

    public MenuLayer menu_layer;
    public PopupLayer popup_layer;
    public GamepadHelpCanvas GamepadCanvas;

    public EventInstance audio_menumusic;

    void Awake()
    {
        Instance = this;
        menuLayer = menu_layer;
        popupLayer = popup_layer;
    }

    void Start()
    {
        ChangeApplicationLevel(eApplicationLevel.menu);
    }

    /// <summary>
    /// The menu level shows the main menu, with its music when sound is on; another level closes
    /// the menu and loads that level through the engine.
    /// </summary>
    public void ChangeApplicationLevel(eApplicationLevel level)
    {
        if (level == eApplicationLevel.menu)
        {
            menuLayer.ShowMainMenuGUI();
            if (User.IsSoundEnabled && audio_menumusic == null)
            {
                audio_menumusic = new EventInstance("event:/music/menu");
                audio_menumusic.start();
            }
        }
        else
        {
            menuLayer.CloseMainMenuGUI();
            DestroyMenuMusic();
            Application.LoadLevel(level.ToString());
            gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        }
    }

    public void DestroyMenuMusic()
    {
        if (audio_menumusic == null)
            return;
        audio_menumusic.stop();
        audio_menumusic.release();
        audio_menumusic = null;
    }
}
