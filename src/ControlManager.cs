using UnityEngine;

public class ControlManager
{
    /// <summary>
    /// True when the engine names a connected gamepad.
    /// </summary>
    public static bool IsControllerConnected
    {
        get { return System.Array.Exists(Input.GetJoystickNames(), name => !string.IsNullOrEmpty(name)); }
    }
}
