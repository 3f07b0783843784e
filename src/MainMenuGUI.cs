/*
 * Builds and runs the main menu. Init localizes the labels, wires each button's input delegate and
 * places the buttons from the screen size. It also subscribes to alert, more-games panel and Play
 * Games sign-in events, which OnDestroy removes again. Taps pass through per-button handlers that
 * start a game or the tutorial, open options, the more-games panel, achievements or snapshots,
 * toggle Play Games login, or quit. Quitting is blocked while the inherited canexit is false or
 * the panel is open or closed under a second ago; the static shouldPopEscape also gates it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Prime31;
using ZalderexMoreGames;

public class MainMenuGUI : GUIMenu
{
    /// <summary>
    /// These are set on the prefab that MenuLayer instantiates, and Init uses every one of them.
    /// </summary>
    public UIButton btn_start;
    public UIButton btn_options;
    public UIButton btn_controller_help;
    public UIButton btn_tutorial;
    public UIButton btn_quit;
    public UIButton btn_playgames_log;
    public UIButton btn_playgames_ach;
    public UIButton btn_playgames_sav;
    public UIButton btn_more_games;

    public SpriteText lbl_start;
    public SpriteText lbl_options;
    public SpriteText lbl_moregames;
    public SpriteText lbl_tutorial;
    public SpriteText lbl_slogen;
    public SpriteText lbl_quit;
    public SpriteText lbl_playgames_login;
    public SpriteText lbl_playgames_logout;
    public SpriteText lbl_playgames_ach;
    public SpriteText lbl_playgames_sav;
    public SpriteText lbl_controlhint;

    /// <summary>
    /// Unity calls OnApplicationQuit before OnDestroy when the app quits, so OnDestroy can tell
    /// quitting from a normal close.
    /// </summary>
    private bool applicationQuit = false;
    /// <summary>
    /// True while the more-games panel shows and for about a second after it hides; both quit paths
    /// return early while it is set.
    /// </summary>
    private bool moregamesopen = false;

    /// <summary>
    /// Static, so it outlives this instance and is shared with later menus. OnQuit clears it after
    /// calling Application.Quit, and the alert callbacks set it back to true.
    /// </summary>
    public static bool shouldPopEscape = true;

    /// <summary>
    /// MenuLayer.ShowMainMenuGUI calls this after parenting the menu, so PositionThis places
    /// buttons relative to that layer.
    /// </summary>
    public void Init()
    {
        InitLabels();
        InitButtons();
        PositionThis();

        EtceteraAndroidManager.alertButtonClickedEvent += ExitGame;
        EtceteraAndroidManager.alertCancelledEvent += CancelExit;

        Debug.Log(SystemInfo.deviceModel + " " + SystemInfo.deviceName);

        // The lambda applies the same canexit and moregamesopen guards as OnQuit, but it saves
        // before quitting and leaves shouldPopEscape set.
        List<UIButton> lb = new List<UIButton>();
        lb.Add(btn_start);
        lb.Add(btn_options);
        lb.Add(btn_controller_help);
        lb.Add(btn_tutorial);
        lb.Add(btn_quit);
        lb.Add(btn_playgames_ach);
        lb.Add(btn_playgames_sav);
        lb.Add(btn_playgames_log);
        lb.Add(btn_more_games);
        InitOkButtons(lb, () => {
            if (shouldPopEscape)
            {
                if (!canexit)
                    return;
                if (moregamesopen)
                    return;

                User.Save();
                Application.Quit();
            }
        });

        // The alert shows only on Android with no controller connected. ExitGame, subscribed
        // above, quits only for a button labelled "Yes", so this alert's "Ok" saves without
        // quitting.
        if (!ControlManager.IsControllerConnected)
        {
            if (PlatformChecker.PlatformType == PlatformTypes.Android)
            {
                string controllerNames = string.Empty;
                foreach (string deviceName in Input.GetJoystickNames())
                    controllerNames += "- " + "'" + deviceName + "' " + "\n";

                EtceteraAndroid.showAlert("Gamepad Not Connected", "This game requires a Gamepad. Please connect your gamepad.", "Ok");
            }
        }

        // Each Init resets the inherited exit state; with canexit false, both quit paths return
        // early until it becomes true.
        exittimeout = 1f;
        canexit = false;

        #region Ads Test
        // The load result is only logged; nothing in this class waits on it.
        AdvertManager.Instance.LoadRewardVideo((res) =>
        {
            if (res)
            {
                Debug.Log("AdvertManager ok LoadRewardVideo");
            }
            else
            {
                Debug.Log("AdvertManager fail LoadRewardVideo");
            }
        });
        #endregion

        MoreGamesPanelController.Instance.showPanelEvent += ShowPanelEventHandler;
        MoreGamesPanelController.Instance.hidePanelEvent += HidePanelEventHandler;

        // All three sign-in outcomes go to handlers that hide the same Play Games objects.
        GPGManager.authenticationSucceededEvent += ResfreshGPGSButtonsin;
        GPGManager.authenticationFailedEvent += ResfreshGPGSButtonsout;
        GPGManager.userSignedOutEvent += LoggedOut;

        ZalderexPlugin.IsOldInstall();

        Debug.Log("gpgs subscribed to events");
    }

    /// <summary>
    /// Blocks quitting and runs the game at normal speed while the panel shows.
    /// </summary>
    void ShowPanelEventHandler()
    {
        moregamesopen = true;
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Time drops to a tenth of normal speed once the panel hides, and moregamesopen stays true
    /// until the coroutine below ends.
    /// </summary>
    void HidePanelEventHandler()
    {
        StartCoroutine(CloseMoreGamesOpen());
        Time.timeScale = 0.1f;
    }

    /// <summary>
    /// Subtracts Time.fixedDeltaTime once per frame rather than elapsed time, so the wait counts
    /// frames: with a fixed step of 0.02 it lasts 50 frames, whatever the frame rate or timeScale.
    /// </summary>
    IEnumerator CloseMoreGamesOpen()
    {
        float timeout = 1;     //one sec, so you dont reactive gui instantly 
        while (timeout > 0)
        {
            timeout -= Time.fixedDeltaTime;
            yield return null;
        }

        moregamesopen = false;
    }

    protected void OnApplicationQuit()
    {
        applicationQuit = true;
    }

    /// <summary>
    /// During application quit the MoreGamesPanelController unsubscription is skipped, so its
    /// Instance is not reached then. The static alert and sign-in events are always unsubscribed,
    /// because they would otherwise keep calling this destroyed menu.
    /// </summary>
    protected override void OnDestroy()
    {
        if (!applicationQuit)
        {
            MoreGamesPanelController.Instance.showPanelEvent -= ShowPanelEventHandler;
            MoreGamesPanelController.Instance.hidePanelEvent -= HidePanelEventHandler;
        }

        base.OnDestroy();
        EtceteraAndroidManager.alertButtonClickedEvent -= ExitGame;
        EtceteraAndroidManager.alertCancelledEvent -= CancelExit;

        GPGManager.authenticationSucceededEvent -= ResfreshGPGSButtonsin;
        GPGManager.authenticationFailedEvent -= ResfreshGPGSButtonsout;
        GPGManager.userSignedOutEvent -= LoggedOut;
    }

    /// <summary>
    /// Every label gets a black outline. The slogan comes from HintSystem in upper case, and the
    /// other labels come from localization keys.
    /// </summary>
    private void InitLabels()
    {
        lbl_start.borderColor = Color.black;
        lbl_slogen.borderColor = Color.black;
        lbl_options.borderColor = Color.black;
        lbl_moregames.borderColor = Color.black;
        lbl_tutorial.borderColor = Color.black;
        lbl_quit.borderColor = Color.black;

        lbl_playgames_ach.borderColor = Color.black;
        lbl_playgames_login.borderColor = Color.black;
        lbl_playgames_logout.borderColor = Color.black;
        lbl_playgames_sav.borderColor = Color.black;
        lbl_controlhint.borderColor = Color.black;

        lbl_slogen.SetText(HintSystem.GetNextSlogen().ToUpper());
        lbl_start.SetText(Localization.Localize("BUTTON_start"));
        lbl_options.SetText(Localization.Localize("BUTTON_options"));
        lbl_moregames.SetText(Localization.Localize("BUTTON_moregames"));
        lbl_tutorial.SetText(Localization.Localize("BUTTON_tutorial"));
        lbl_quit.SetText(Localization.Localize("BUTTON_quit"));

        lbl_playgames_ach.SetText(Localization.Localize("BUTTON_playgames_ach"));
        lbl_playgames_login.SetText(Localization.Localize("BUTTON_playgames_login"));
        lbl_playgames_logout.SetText(Localization.Localize("BUTTON_playgames_logout"));
        lbl_playgames_sav.SetText(Localization.Localize("BUTTON_playgames_cloud"));
        lbl_controlhint.SetText(Localization.Localize("hint_c"));
    }

    /// <summary>
    /// These three handlers hide the same four objects whatever the outcome and never read the
    /// string argument.
    /// </summary>
    public void ResfreshGPGSButtonsin(string str)
    {
        btn_playgames_ach.gameObject.SetActive(false);
        lbl_playgames_logout.gameObject.SetActive(false);
        btn_playgames_sav.gameObject.SetActive(false);
        lbl_playgames_login.gameObject.SetActive(false);
    }

    public void ResfreshGPGSButtonsout(string str)
    {
        btn_playgames_ach.gameObject.SetActive(false);
        lbl_playgames_logout.gameObject.SetActive(false);
        btn_playgames_sav.gameObject.SetActive(false);
        lbl_playgames_login.gameObject.SetActive(false);
    }

    public void LoggedOut()
    {
        btn_playgames_ach.gameObject.SetActive(false);
        lbl_playgames_logout.gameObject.SetActive(false);
        btn_playgames_sav.gameObject.SetActive(false);
        lbl_playgames_login.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sign-in state is read only here. The save button and logout label follow IsLoggedIn, the
    /// login, achievements and more-games buttons start hidden, and controller help shows only on
    /// Android.
    /// </summary>
    private void InitButtons()
    {
        btn_start.SetInputDelegate(OnBtn_Start_Input);
        btn_options.SetInputDelegate(OnBtn_Options_Input);
        btn_controller_help.SetInputDelegate(OnBtn_ShowControlHint_Input);
        btn_tutorial.SetInputDelegate(OnBtn_Tutorial_Input);
        btn_quit.SetInputDelegate(OnBtn_Quit_Input);
        btn_more_games.SetInputDelegate(OnBtn_MoreGames_Input);

        btn_playgames_ach.SetInputDelegate(OnBtn_playgamesach_Input);
        btn_playgames_log.SetInputDelegate(OnBtn_playgameslog_Input);
        btn_playgames_sav.SetInputDelegate(OnBtn_playgamessav_Input);

        btn_playgames_log.gameObject.SetActive(false);
        btn_playgames_ach.gameObject.SetActive(false);
        btn_playgames_sav.gameObject.SetActive(PluginManager.social.IsLoggedIn());
        lbl_playgames_login.gameObject.SetActive(false);
        lbl_playgames_logout.gameObject.SetActive(PluginManager.social.IsLoggedIn());

        btn_controller_help.gameObject.SetActive(PlatformChecker.PlatformType == PlatformTypes.Android);
        btn_more_games.gameObject.SetActive(false);
    }

    /// <summary>
    /// Always saves and re-enables the back action, quits only when the button text is exactly
    /// "Yes", then restarts the timeout.
    /// </summary>
    private void ExitGame(string s)
    {
        User.Save();
        shouldPopEscape = true;

        if (s == "Yes")
        {
            Application.Quit();
        }

        exittimeout = 1f;   //one sec, so you dont reactive gui instantly 
    }

    /// <summary>
    /// Re-enables the back action and restarts the timeout, without saving.
    /// </summary>
    private void CancelExit()
    {
        shouldPopEscape = true;
        exittimeout = 1f;   //one sec, so you dont reactive gui instantly 
    }

    /// <summary>
    /// Positions are relative to the screen centre, with w and h as half the screen size. For
    /// 1280x720, w = 640 and h = 360, so start sits at (540, -240) and quit at (-550, -260).
    /// </summary>
    private void PositionThis()
    {
        float w = GfxSettings.Instance().GetScreenWidth() / 2f;
        float h = GfxSettings.Instance().GetScreenHeight() / 2f;
        btn_start.transform.localPosition = new Vector3(w - 100, -h + 120, -1);

        btn_quit.transform.localPosition = new Vector3(-w + 90, -h + 100, -1);

        btn_controller_help.transform.localPosition = new Vector3(-w + 90, h - 100, -1);
        btn_playgames_ach.transform.localPosition = new Vector3(-w + 90, -h + 240, -1);
        // The Play Games buttons stack up the left edge 150 units apart, at 240, 390 and 540 above
        // the bottom.
        btn_playgames_log.transform.localPosition = new Vector3(-w + 90, -h + 540, -1);
        btn_playgames_sav.transform.localPosition = new Vector3(-w + 90, -h + 390, -1);

        // Options, more games and tutorial form a bottom row 150 units apart.
        btn_options.transform.localPosition = new Vector3(-w + 390, -h + 100, -1);
        btn_more_games.transform.localPosition = new Vector3(-w + 540, -h + 100, -1);
        btn_tutorial.transform.localPosition = new Vector3(-w + 690, -h + 100, -1);
    }

    /// <summary>
    /// Both TAP and RELEASE trigger the action unless the button's IsReleaseEnabled is false; every
    /// handler below follows this pattern.
    /// </summary>
    private void OnBtn_Start_Input(ref POINTER_INFO ptr)
    {
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.TAP:
            case POINTER_INFO.INPUT_EVENT.RELEASE:
                if (!((UIButton)ptr.targetObj).IsReleaseEnabled)
                    return;
                OnStart();
                break;
            default:
                break;
        }
    }

    private void OnStart()
    {
        SoundManager.Instance.PlayGUITap();
        // This destroys the menu's own object, but Unity defers Destroy to the end of the frame,
        // so the rest of this method still runs.
        CGame.menuLayer.CloseMainMenuGUI();
        // TUTORIAL_PLAYED defaults to 0, so a first start enters the tutorial with goBackToMenu
        // false; any other value opens mission selection.
        if (PlayerPrefs.GetInt("TUTORIAL_PLAYED", 0) == 0)
        {
            Tutorial.goBackToMenu = false;
            CGame.Instance.ChangeApplicationLevel(CGame.eApplicationLevel.tutorial);
        }
        else
        {
            CGame.menuLayer.ShowSelectMissionGUI();
        }
    }

    private void OnBtn_Options_Input(ref POINTER_INFO ptr)
    {
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.TAP:
            case POINTER_INFO.INPUT_EVENT.RELEASE:
                if (!((UIButton)ptr.targetObj).IsReleaseEnabled)
                    return;
                OnOptions();
                break;
            default:
                break;
        }
    }

    private void OnOptions()
    {
        SoundManager.Instance.PlayGUITap();
        CGame.menuLayer.CloseMainMenuGUI();
        CGame.popupLayer.ShowOptionsGUI();
    }

    private void OnBtn_MoreGames_Input(ref POINTER_INFO ptr)
    {
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.TAP:
            case POINTER_INFO.INPUT_EVENT.RELEASE:
                if (!((UIButton)ptr.targetObj).IsReleaseEnabled)
                    return;
                OnMoreGames();
                break;
            default:
                break;
        }
    }

    private void OnMoreGames()
    {
        SoundManager.Instance.PlayGUITap();
        // Show is called only when the panel is not already up, so repeated taps do not reopen it.
        if (!MoreGamesPanelController.Instance.IsShowPanel())
            MoreGamesPanelController.Instance.Show();
    }

    private void OnBtn_playgamesach_Input(ref POINTER_INFO ptr)
    {
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.TAP:
            case POINTER_INFO.INPUT_EVENT.RELEASE:
                if (!((UIButton)ptr.targetObj).IsReleaseEnabled)
                    return;
                OnAchievements();
                break;
            default:
                break;
        }
    }

    private void OnBtn_playgamessav_Input(ref POINTER_INFO ptr)
    {
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.TAP:
            case POINTER_INFO.INPUT_EVENT.RELEASE:
                if (!((UIButton)ptr.targetObj).IsReleaseEnabled)
                    return;
                OnSaveGames();
                break;
            default:
                break;
        }
    }

    private void OnBtn_playgameslog_Input(ref POINTER_INFO ptr)
    {
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.TAP:
            case POINTER_INFO.INPUT_EVENT.RELEASE:
                if (!((UIButton)ptr.targetObj).IsReleaseEnabled)
                    return;
                OnLogInOut();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Toggles login from the current state and switches the buttons at once, before any sign-in
    /// event arrives. User.Save runs even when no social plugin exists.
    /// </summary>
    private void OnLogInOut()
    {
        if (PluginManager.social != null)
        {
            if (PluginManager.social.IsLoggedIn())
            {
                PluginManager.social.Logout();

                User.UsesSocial = false;

                Debug.Log("Logging out");

                btn_playgames_ach.gameObject.SetActive(false);
                lbl_playgames_logout.gameObject.SetActive(false);
                btn_playgames_sav.gameObject.SetActive(false);
                lbl_playgames_login.gameObject.SetActive(true);
            }
            else
            {
                PluginManager.social.Login();

                User.UsesSocial = true;

                Debug.Log("Logging in");

                btn_playgames_ach.gameObject.SetActive(true);
                lbl_playgames_logout.gameObject.SetActive(true);
                btn_playgames_sav.gameObject.SetActive(true);
                lbl_playgames_login.gameObject.SetActive(false);
            }
        }

        User.Save();
    }

    /// <summary>
    /// Does nothing unless a social plugin exists and is logged in.
    /// </summary>
    private void OnSaveGames()
    {
        if (PluginManager.social != null)
            if (PluginManager.social.IsLoggedIn())
            {
                Debug.Log("gpgs request to open snapshots");

                PlayGameServices.showSnapshotList(12, "Backups (max 12)", true, true);
            }
    }

    private void OnAchievements()
    {
        if (PluginManager.social != null)
            if (PluginManager.social.IsLoggedIn())
            {
                Debug.Log("gpgs request to open achievements");

                PluginManager.social.ShowAchievements(eSocialAdapter.GooglePlayServices);
            }
    }

    private void OnBtn_Tutorial_Input(ref POINTER_INFO ptr)
    {
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.TAP:
            case POINTER_INFO.INPUT_EVENT.RELEASE:
                if (!((UIButton)ptr.targetObj).IsReleaseEnabled)
                    return;
                OnTutorial();
                break;
            default:
                break;
        }
    }

    private void OnBtn_Quit_Input(ref POINTER_INFO ptr)
    {
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.TAP:
            case POINTER_INFO.INPUT_EVENT.RELEASE:
                if (!((UIButton)ptr.targetObj).IsReleaseEnabled)
                    return;
                OnQuit();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Unlike a first start from OnStart, goBackToMenu is true here and the main menu is not closed
    /// first.
    /// </summary>
    private void OnTutorial()
    {
        SoundManager.Instance.PlayGUITap();

        Tutorial.goBackToMenu = true;
        CGame.Instance.ChangeApplicationLevel(CGame.eApplicationLevel.tutorial);
    }

    private void OnQuit()
    {
        if (!canexit)
            return;
        if (moregamesopen)
            return;

        SoundManager.Instance.PlayGUITap();
        User.Save();

        // Stores the quit as the inherited _onBack and runs it now. Clearing shouldPopEscape makes
        // later calls to _onBack do nothing until an alert callback sets it again.
        _onBack = () => {
            if (shouldPopEscape)
            {
                Application.Quit();
                shouldPopEscape = false;
            }
        };

        _onBack();
    }

    private void OnBtn_ShowControlHint_Input(ref POINTER_INFO ptr)
    {
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.TAP:
            case POINTER_INFO.INPUT_EVENT.RELEASE:
                if (!((UIButton)ptr.targetObj).IsReleaseEnabled)
                    return;
                OnControlHint();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Restarts the exit timeout and shows the gamepad canvas only when CGame has one.
    /// </summary>
    public void OnControlHint()
    {
        exittimeout = 1f;   //one sec, so you dont reactive gui instantly 
        if (CGame.Instance.GamepadCanvas != null)
            CGame.Instance.GamepadCanvas.Visible(true, false);
    }
}
