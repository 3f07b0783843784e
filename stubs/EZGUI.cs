// Stand-in for the EZ GUI widgets (UIButton, SpriteText, POINTER_INFO): only what the game's
// screens call. Nothing is drawn; a tap on an active button calls its input delegate.
using UnityEngine;

public struct POINTER_INFO
{
    public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, DRAG, RELEASE_OFF }

    public INPUT_EVENT evt;
    public object targetObj;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public class UIButton : MonoBehaviour
{
    EZInputDelegate inputDelegate;

    public bool IsReleaseEnabled { get; set; } = true;

    public void SetInputDelegate(EZInputDelegate del) { inputDelegate = del; }

    /// <summary>A tap that reaches the button: only an active one answers.</summary>
    public void Tap()
    {
        if (!gameObject.activeInHierarchy || inputDelegate == null) return;
        POINTER_INFO ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP, targetObj = this };
        inputDelegate(ref ptr);
    }
}

public class SpriteText : MonoBehaviour
{
    public Color borderColor;

    /// <summary>The text the label shows.</summary>
    public string Text { get; private set; } = "";

    public void SetText(string text) { Text = text; }
}
