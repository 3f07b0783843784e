/*
 * Tests derive from GameTest, whose constructor resets the process-wide state left by earlier
 * tests; each then calls Start before sending commands through Run. Parallel runs are off because
 * that state and Console output are shared.
 */
using System;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;
using ZalderexMoreGames;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh: new PlayerPrefs folder, signed out, ads served with no listeners, log captured.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter stdout = Console.Out;

    protected GameTest()
    {
        // This must be set before Start: Load reloads PlayerPrefs from this folder, so a fresh one
        // gives every setting its default, such as sound on.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Console.SetOut(log);
        MainMenuGUI.shouldPopEscape = true;
        if (PlayGameServices.isSignedIn()) PlayGameServices.signOut();
        MoreGamesPanelController.Instance.Close();
        MoreGamesPanelController.Instance.showPanelEvent = MoreGamesPanelController.Instance.hidePanelEvent = null;
        IronSource.Agent.SetNoAds(false);
        foreach (var listeners in typeof(IronSourceEvents).GetFields()) listeners.SetValue(null, null);
    }

    public void Dispose() { Console.SetOut(stdout); }

    /// <summary>Loads the scene and runs its first frame, which opens the main menu.</summary>
    protected static void Start(bool gamepad = true)
    {
        Player.Load<CGame>();
        // After Load, which clears the joysticks, and before the first frame, so that frame
        // already sees the pad.
        if (gamepad) Player.ConnectGamepad("pad");
        Player.Frame();
    }

    protected static T Find<T>() where T : Component
    {
        return Player.Scene().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    protected static void Run(params string[] commands) { foreach (string c in commands) Host.Command(c); }

    /// <summary>
    /// A log holding the text twice splits into three pieces, giving 2.
    /// </summary>
    protected int Count(string text) { return log.ToString().Split(text).Length - 1; }
}
