/*
 * Calls CGame.menuLayer directly to check that showing a screen twice still leaves one instance,
 * that close, enable, selection and refresh calls on screens that are not open do nothing, that
 * the buy button follows the selected mission, and that Escape steps back from start game to
 * mission select to the main menu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuLayerTests : GameTest
{
    [Fact]
    public void EachShowKeepsOneInstanceAndClosedScreensIgnoreCalls()
    {
        Start();
        CGame.menuLayer.ShowSelectMissionGUI();
        CGame.menuLayer.ShowSelectMissionGUI();
        CGame.menuLayer.EnableMainMenu(false);
        // After a frame, two shows must still give a single mission select and no main menu.
        Player.Frame();
        Assert.Single(Player.Scene(), g => g.GetComponent<SelectMissionGUI>() != null);
        Assert.Null(Find<MainMenuGUI>());

        // Enabling a closed main menu must not reopen it, and closing a start game screen that was
        // never shown must do nothing.
        CGame.menuLayer.CloseMainMenuGUI();
        CGame.menuLayer.EnableMainMenu(true);
        CGame.menuLayer.CloseStartGameGUI();
        Player.Frame();
        Assert.Null(Find<MainMenuGUI>());
    }

    [Fact]
    public void SelectionAndRefreshReachOnlyTheOpenScreens()
    {
        Start();
        var item = new GameObject("mission").AddComponent<SelectMissionItemGUI>();
        // Both calls come before either screen is open and must be ignored.
        CGame.menuLayer.SelectMissionGUI_SetSelectedMission(item);
        CGame.menuLayer.StartGameGUI_Refresh();

        CGame.menuLayer.ShowSelectMissionGUI();
        SelectMissionGUI missions = Player.Scene().Select(g => g.GetComponent<SelectMissionGUI>()).Last(m => m != null);
        Assert.False(missions.btn_buy.gameObject.activeSelf);
        CGame.menuLayer.SelectMissionGUI_SetSelectedMission(item);
        Assert.True(missions.btn_buy.gameObject.activeSelf);
        // Clearing the selection and refreshing must hide the buy button again.
        CGame.menuLayer.SelectMissionGUI_SetSelectedMission(null);
        CGame.menuLayer.SelectMissionGUI_RefreshBuyButton();
        Assert.False(missions.btn_buy.gameObject.activeSelf);

        CGame.menuLayer.ShowStartGameGUI();
        Player.Frame();
        StartGameGUI startGame = Find<StartGameGUI>();
        // Blanking the title shows that the refresh writes "Start Game" back into it.
        startGame.lbl_title.SetText("");
        CGame.menuLayer.StartGameGUI_Refresh();
        Assert.Equal("Start Game", startGame.lbl_title.Text);
    }

    [Fact]
    public void BackGoesFromStartGameToMissionSelectToTheMainMenu()
    {
        Start();
        CGame.menuLayer.CloseMainMenuGUI();
        CGame.menuLayer.ShowStartGameGUI();
        Run("key Escape");
        Assert.Null(Find<StartGameGUI>());
        Assert.NotNull(Find<SelectMissionGUI>());
        Run("key Escape");
        Assert.Null(Find<SelectMissionGUI>());
        Assert.NotNull(Find<MainMenuGUI>());
    }
}
