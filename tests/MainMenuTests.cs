/*
 * Drives the main menu through taps, key presses, waits, alerts and sign-in events, then checks
 * what the screen, the log, the saved PlayerPrefs file and Player.Running show. The tests cover
 * labels and layout, the tutorial and mission-select routes, option toggles, gamepad selection,
 * the back key's exit delay, the more-games panel, Play Games sign-in and the handlers a closed
 * menu removes. Several tests call Start more than once to check a second case after a new Start.
 */
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;
using ZalderexMoreGames;

public class MainMenuTests : GameTest
{
    [Fact]
    public void MenuOpensLocalizedAndPlacedWithTheGamepadAlert()
    {
        // Without a gamepad, the controller help button shows and a "Gamepad Not Connected" alert
        // is logged.
        Start(gamepad: false);
        MainMenuGUI menu = Find<MainMenuGUI>();
        Assert.Equal("Start", menu.lbl_start.Text);
        Assert.Equal(Color.black, menu.lbl_start.borderColor);
        Assert.Equal(menu.lbl_slogen.Text.ToUpper(), menu.lbl_slogen.Text);
        Assert.Equal(new Vector3(860, -420, -1), menu.btn_start.transform.localPosition);
        Assert.True(menu.btn_controller_help.gameObject.activeSelf);
        Assert.False(menu.btn_playgames_sav.gameObject.activeSelf);
        Assert.Contains("Gamepad Not Connected", log.ToString());

        string slogan = menu.lbl_slogen.Text;
        // Showing the menu again must pick a different slogan, checked after one frame.
        CGame.menuLayer.ShowMainMenuGUI();
        Player.Frame();
        Assert.NotEqual(slogan, Find<MainMenuGUI>().lbl_slogen.Text);
    }

    [Fact]
    public void MenuFollowsSignInAndPlatform()
    {
        // Signing in before the game loads, on a Linux player, must show the saved-games and
        // logout buttons and hide the controller help, with no gamepad alert.
        PlayGameServices.authenticate();
        Player.Load<CGame>();
        Application.platform = RuntimePlatform.LinuxPlayer;
        Player.Frame();
        MainMenuGUI menu = Find<MainMenuGUI>();
        Assert.True(menu.btn_playgames_sav.gameObject.activeSelf);
        Assert.True(menu.lbl_playgames_logout.gameObject.activeSelf);
        Assert.False(menu.btn_controller_help.gameObject.activeSelf);
        Assert.DoesNotContain("Gamepad Not Connected", log.ToString());
    }

    [Fact]
    public void StartPlaysTheTutorialFirstThenOpensMissionSelect()
    {
        Start();
        Run("tap btn_start");
        Assert.Equal("tutorial", Application.loadedLevelName);
        Assert.False(Tutorial.goBackToMenu);
        Assert.Null(Find<MainMenuGUI>());

        Start();
        // Once TUTORIAL_PLAYED is 1, the start tap loads no level and opens mission select instead
        // of the tutorial.
        PlayerPrefs.SetInt("TUTORIAL_PLAYED", 1);
        Run("tap btn_start");
        Assert.Null(Application.loadedLevelName);
        Assert.NotNull(Find<SelectMissionGUI>());
    }

    [Fact]
    public void OptionsToggleAndKeepTheSettingsWhileTheMenusWait()
    {
        Start();
        Run("tap btn_options");
        Assert.Null(Find<MainMenuGUI>());
        Assert.True(PopupLayer.HasOpenedPopup());

        // With the main menu reopened under the options popup, the joystick button acts on
        // options: no level loads and sound turns off.
        CGame.menuLayer.ShowMainMenuGUI();
        Run("wait 1.1", "key JoystickButton0");
        Assert.Null(Application.loadedLevelName);
        Assert.Equal("Sound: off", Find<OptionsGUI>().lbl_sound.Text);
        CGame.menuLayer.CloseMainMenuGUI();

        // Toggling voice and pressing Escape closes the popup, brings the main menu back and saves
        // both settings as 0.
        Run("tap btn_voice", "key Escape");
        Assert.False(PopupLayer.HasOpenedPopup());
        Assert.NotNull(Find<MainMenuGUI>());
        string saved = File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"));
        Assert.Contains("SOUND_ENABLED=0", saved);
        Assert.Contains("VOICE_ENABLED=0", saved);
    }

    [Fact]
    public void TutorialReturnsToTheMenu()
    {
        Start();
        Run("tap btn_tutorial");
        Assert.Equal("tutorial", Application.loadedLevelName);
        Assert.True(Tutorial.goBackToMenu);
        Assert.NotNull(CGame.gameManager);
    }

    [Fact]
    public void QuitAndBackWaitForTheExitDelayThenSaveAndQuit()
    {
        Start();
        // Escape right after the quit tap and again 0.9 seconds later must not quit; 0.2 seconds
        // more, 1.1 in all, and Escape quits and writes PlayerPrefs.txt.
        Run("tap btn_quit", "key Escape", "wait 0.9", "key Escape");
        Assert.True(Player.Running);
        Run("wait 0.2", "key Escape");
        Assert.False(Player.Running);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));

        Start();
        // After a 1.1-second wait the quit button quits at once.
        Run("wait 1.1", "tap btn_quit");
        Assert.False(Player.Running);
    }

    [Fact]
    public void GamepadMovesTheSelectionAndTapsIt()
    {
        Start();
        // Up selects btn_quit, two downs from there reach btn_options, and the joystick button
        // taps it.
        Run("key UpArrow");
        Assert.Contains("Selected btn_quit", log.ToString());
        Run("key DownArrow", "key DownArrow");
        Assert.Contains("Selected btn_options", log.ToString());
        Run("key JoystickButton0");
        Assert.NotNull(Find<OptionsGUI>());
    }

    [Fact]
    public void BackClosesTheControllerHelpWithoutQuitting()
    {
        Start();
        Run("wait 1.1", "tap btn_controller_help", "wait 1.1");
        Assert.True(CGame.Instance.GamepadCanvas.gameObject.activeSelf);
        // The first Escape only hides the controller help canvas; the second, with no help open,
        // quits.
        Run("key Escape");
        Assert.True(Player.Running);
        Assert.False(CGame.Instance.GamepadCanvas.gameObject.activeSelf);
        Run("key Escape");
        Assert.False(Player.Running);
    }

    [Fact]
    public void MoreGamesBlocksQuittingUntilADelayAfterItCloses()
    {
        Start();
        Find<MainMenuGUI>().btn_more_games.gameObject.SetActive(true);
        // A second tap while the panel is open must not show it again, and Escape must not quit
        // while it is up.
        Run("wait 1.1", "tap btn_more_games", "tap btn_more_games", "key Escape");
        Assert.Equal(1, Count("More games panel shown"));
        Assert.True(Player.Running);

        // After the panel closes, time runs at 0.1 scale and Escape is still held back until a
        // further 1-second wait.
        Run("moregames close", "key Escape");
        Assert.Equal(0.1f, Time.timeScale);
        Assert.True(Player.Running);
        Run("wait 1", "key Escape");
        Assert.False(Player.Running);
    }

    [Fact]
    public void PlayGamesLogInAndOutSwitchTheButtons()
    {
        Start();
        MainMenuGUI menu = Find<MainMenuGUI>();
        menu.btn_playgames_log.gameObject.SetActive(true);
        menu.btn_playgames_ach.gameObject.SetActive(true);
        // Before sign-in the achievements tap must log nothing.
        Run("tap btn_playgames_ach");
        Assert.DoesNotContain("achievements", log.ToString());

        Run("tap btn_playgames_log", "tap btn_playgames_ach", "tap btn_playgames_sav");
        Assert.True(User.UsesSocial);
        Assert.True(menu.lbl_playgames_logout.gameObject.activeSelf);
        Assert.Contains("Play Games: achievements", log.ToString());
        Assert.Contains("12 at most", log.ToString());

        // Logging out clears UsesSocial, saves USES_SOCIAL=0 and swaps the buttons back; a later
        // sign-in event must still reach the menu and hide the login label.
        Run("tap btn_playgames_log");
        Assert.False(PlayGameServices.isSignedIn());
        Assert.False(User.UsesSocial);
        Assert.False(menu.btn_playgames_sav.gameObject.activeSelf);
        Assert.True(menu.lbl_playgames_login.gameObject.activeSelf);
        Assert.Contains("USES_SOCIAL=0", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));

        GPGManager.authenticationSucceededEvent("player");
        Assert.False(menu.lbl_playgames_login.gameObject.activeSelf);
    }

    [Fact]
    public void AlertYesQuitsOtherAnswersDelayTheBackKey()
    {
        Start(gamepad: false);
        // Answering No, or cancelling, holds the back key off again, so Escape right after does
        // not quit but Escape 1.1 seconds later does; Yes quits at once.
        Run("wait 1.1", "alert No", "key Escape");
        Assert.True(Player.Running);
        Run("wait 1.1", "key Escape");
        Assert.False(Player.Running);

        Start(gamepad: false);
        Run("wait 1.1", "alert cancel", "key Escape");
        Assert.True(Player.Running);

        Start(gamepad: false);
        Run("alert Yes");
        Assert.False(Player.Running);
    }

    [Fact]
    public void ClosedMenuRemovesItsHandlersButQuitLeavesTheMoreGamesPanel()
    {
        Start();
        // Leaving for the tutorial must unhook the alert, sign-out and more-games handlers;
        // quitting unhooks the alert handlers but keeps the more-games panel's one.
        Run("tap btn_tutorial");
        Assert.Null(EtceteraAndroidManager.alertButtonClickedEvent);
        Assert.Null(GPGManager.userSignedOutEvent);
        Assert.Null(MoreGamesPanelController.Instance.showPanelEvent);

        Start();
        Run("wait 1.1", "tap btn_quit");
        Assert.Null(EtceteraAndroidManager.alertCancelledEvent);
        Assert.NotNull(MoreGamesPanelController.Instance.showPanelEvent);
    }
}
