/*
 * Runs one typed line against the scene: the first word picks the command and the rest of the
 * line, spaces kept, is its argument. The tap, alert and moregames commands end with Player.Frame,
 * so that their effects run before the next line is read.
 */
using System;
using System.Globalization;
using System.Linq;
using Prime31;
using UnityEngine;
using ZalderexMoreGames;

/// <summary>
/// The typed commands of the example, each run against the loaded scene.
/// </summary>
public static class Host
{
    public static void Command(string line)
    {
        // This splits at the first space only, so "tap btn sound" gives "tap" and "btn sound", and
        // a bare "look" leaves arg empty.
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "tap":
                UIButton button = Player.Scene().Select(g => g.GetComponent<UIButton>()).FirstOrDefault(b => b != null && b.name == arg);
                if (button == null) Debug.Log("No open button " + arg);
                else button.Tap();
                Player.Frame();
                break;
            case "key":
                // The name must match a KeyCode member exactly, such as "Escape"; any other text
                // throws.
                Player.Press(Enum.Parse<KeyCode>(arg));
                break;
            case "wait":
                // The invariant culture makes "0.5" parse with a dot on any machine locale.
                Player.Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "gamepad":
                Player.ConnectGamepad(arg);
                break;
            case "alert":
                // The word cancel becomes null, which cancels the alert instead of answering it
                // with a button.
                EtceteraAndroidManager.AnswerAlert(arg == "cancel" ? null : arg);
                Player.Frame();
                break;
            case "moregames":
                if (arg == "close") MoreGamesPanelController.Instance.Close();
                Player.Frame();
                break;
            case "look":
                foreach (GameObject g in Player.Scene())
                {
                    string path = g.name;
                    // This walks up the parents and builds paths such as Menu/Options/btn_sound.
                    for (Transform t = g.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
                    SpriteText label = g.GetComponent<SpriteText>();
                    Console.WriteLine(path + " " + g.transform.localPosition + (label != null ? " \"" + label.Text + "\"" : ""));
                }
                break;
            case "":
                break;
            default:
                Debug.Log("Unknown command: " + line);
                break;
        }
    }
}
