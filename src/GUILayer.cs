using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the screens and popups. Each frame the exit delay (exittimeout) counts down; once it is
/// out canexit is true and, while the layer is on top, the back key calls _onBack. The buttons of
/// InitOkButtons are for the gamepad: its OK button taps the selected one, and the arrow keys move
/// the selection over the active ones.
/// </summary>
public class GUILayer : MonoBehaviour
{
    public bool canexit = true;
    public float exittimeout = 0f;
    protected System.Action _onBack;

    private List<UIButton> okButtons = new List<UIButton>();
    private int selected = 0;

    protected void InitOkButtons(List<UIButton> buttons, System.Action onBack)
    {
        okButtons = buttons;
        _onBack = onBack;
        selected = 0;
    }

    protected virtual bool IsTopLayer()
    {
        return true;
    }

    protected virtual void OnDestroy()
    {
    }

    protected virtual void Update()
    {
        if (exittimeout > 0f)
            exittimeout -= Time.deltaTime;
        if (exittimeout <= 0f)
            canexit = true;

        if (!IsTopLayer())
            return;

        List<UIButton> active = okButtons.FindAll(b => b != null && b.gameObject.activeInHierarchy);
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (exittimeout <= 0f && _onBack != null)
                _onBack();
        }
        else if (active.Count == 0)
            return;
        else if (Input.GetKeyDown(KeyCode.JoystickButton0))
            active[selected % active.Count].Tap();
        else if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.RightArrow))
            Select(active, selected + 1);
        else if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.LeftArrow))
            Select(active, selected - 1);
    }

    private void Select(List<UIButton> active, int index)
    {
        selected = (index + active.Count) % active.Count;
        Debug.Log("Selected " + active[selected].name);
    }
}
