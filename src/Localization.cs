using System.Collections.Generic;
using System.IO;

/// <summary>
/// The English texts of the game, read from Localization.txt (key=text lines) beside the program.
/// </summary>
public class Localization
{
    private static Dictionary<string, string> texts;

    /// <summary>
    /// The key itself when the file has no text for it.
    /// </summary>
    public static string Localize(string key)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Localization.txt")))
            {
                int eq = line.IndexOf('=');
                if (eq > 0)
                    texts[line.Substring(0, eq)] = line.Substring(eq + 1);
            }
        }

        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
