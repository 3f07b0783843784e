/// <summary>
/// Passes each message straight to Unity's Debug.Log.
/// </summary>
public class Logger
{
    public static void Log(string message)
    {
        UnityEngine.Debug.Log(message);
    }
}
