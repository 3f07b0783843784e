using UnityEngine;

/// <summary>
/// Holds the open popup. While one is open, HasOpenedPopup is true and the menus take no input.
/// </summary>
public class PopupLayer : MonoBehaviour
{
    public OptionsGUI p_OptionsGUI;

    private static GUILayer openedPopup;

    public static bool HasOpenedPopup()
    {
        return openedPopup != null;
    }

    public void ShowOptionsGUI()
    {
        ClosePopup();

        OptionsGUI optionsGUI = Instantiate(p_OptionsGUI) as OptionsGUI;
        optionsGUI.transform.parent = transform;
        optionsGUI.transform.localPosition = new Vector3(0, 0, 0);
        optionsGUI.Init();
        openedPopup = optionsGUI;
    }

    public void ClosePopup()
    {
        if (openedPopup != null)
            Destroy(openedPopup.gameObject);
        openedPopup = null;
    }
}
