using UnityEngine;

/// <summary>
/// The gamepad help, shown over the menu. It starts hidden, and back hides it again.
/// </summary>
public class GamepadHelpCanvas : MonoBehaviour
{
    void Awake()
    {
        gameObject.SetActive(false);
    }

    /// <param name="popEscape">
    /// Becomes MainMenuGUI.shouldPopEscape: false keeps the menu's back handler from quitting while
    /// the help is shown.
    /// </param>
    public void Visible(bool visible, bool popEscape)
    {
        gameObject.SetActive(visible);
        MainMenuGUI.shouldPopEscape = popEscape;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Visible(false, true);
    }
}
