/// <summary>
/// Hands out the game's slogans in turn, so that each new menu may show another.
/// </summary>
public class HintSystem
{
    private static readonly string[] slogens = { "SLOGAN_1", "SLOGAN_2", "SLOGAN_3" };
    private static int next = 0;

    public static string GetNextSlogen()
    {
        string slogen = Localization.Localize(slogens[next]);
        next = (next + 1) % slogens.Length;
        return slogen;
    }
}
