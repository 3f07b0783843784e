using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The options popup: sound and voice, each toggled by a button whose label tells its state. Back
/// closes the popup, saves and shows the main menu again.
/// </summary>
public class OptionsGUI : GUILayer
{
    public UIButton btn_sound;
    public UIButton btn_voice;

    public SpriteText lbl_sound;
    public SpriteText lbl_voice;

    public void Init()
    {
        btn_sound.SetInputDelegate(OnBtn_Sound_Input);
        btn_voice.SetInputDelegate(OnBtn_Voice_Input);

        InitOkButtons(new List<UIButton> { btn_sound, btn_voice }, () => {
            CGame.popupLayer.ClosePopup();
            User.Save();
            CGame.menuLayer.ShowMainMenuGUI();
        });

        RefreshLabels();
    }

    private void OnBtn_Sound_Input(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;
        User.IsSoundEnabled = !User.IsSoundEnabled;
        RefreshLabels();
    }

    private void OnBtn_Voice_Input(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
            return;
        User.IsVoiceEnabled = !User.IsVoiceEnabled;
        RefreshLabels();
    }

    private void RefreshLabels()
    {
        lbl_sound.SetText(Localization.Localize(User.IsSoundEnabled ? "OPTIONS_sound_on" : "OPTIONS_sound_off"));
        lbl_voice.SetText(Localization.Localize(User.IsVoiceEnabled ? "OPTIONS_voice_on" : "OPTIONS_voice_off"));
    }
}
