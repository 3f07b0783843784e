using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start game screen. Back closes it and shows the mission select screen.
/// </summary>
public class StartGameGUI : GUIMenu
{
    public SpriteText lbl_title;

    public void Init()
    {
        InitOkButtons(new List<UIButton>(), () => {
            CGame.menuLayer.CloseStartGameGUI();
            CGame.menuLayer.ShowSelectMissionGUI();
        });
        Refresh();
    }

    public void Refresh()
    {
        lbl_title.borderColor = Color.black;
        lbl_title.SetText(Localization.Localize("TITLE_start_game"));
    }
}
