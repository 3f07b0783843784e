using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mission select screen. Back closes it and shows the main menu.
/// </summary>
public class SelectMissionGUI : GUIMenu
{
    public UIButton btn_buy;

    private SelectMissionItemGUI selectedMissionItemGUI;

    public void Init()
    {
        InitOkButtons(new List<UIButton> { btn_buy }, () => {
            CGame.menuLayer.CloseSelectMissionGUI();
            CGame.menuLayer.ShowMainMenuGUI();
        });
        RefreshBuyButton();
    }

    public void SetSelectedMissionItemGUI(SelectMissionItemGUI item)
    {
        selectedMissionItemGUI = item;
        RefreshBuyButton();
    }

    /// <summary>
    /// The buy button shows only while a mission item is selected.
    /// </summary>
    public void RefreshBuyButton()
    {
        btn_buy.gameObject.SetActive(selectedMissionItemGUI != null);
    }
}
