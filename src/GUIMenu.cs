/*
 * Counts this GUI layer as the top layer only while no popup is open.
 */
using UnityEngine;

public class GUIMenu : GUILayer
{
    public GUIMenu()
        : base()
    {

    }

    protected override bool IsTopLayer()
    {
        return !PopupLayer.HasOpenedPopup();
    }
}
