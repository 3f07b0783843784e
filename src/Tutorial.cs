/// <summary>
/// The tutorial level; goBackToMenu tells it whether to return to the menu when it ends.
/// </summary>
public class Tutorial
{
    public static bool goBackToMenu = false;
}
