using Prime31;

/// <summary>
/// The social service of the game, over Play Games.
/// </summary>
public class SocialManager
{
    public bool IsLoggedIn()
    {
        return PlayGameServices.isSignedIn();
    }

    public void Login()
    {
        PlayGameServices.authenticate();
    }

    public void Logout()
    {
        PlayGameServices.signOut();
    }

    public void ShowAchievements(eSocialAdapter adapter)
    {
        if (adapter == eSocialAdapter.GooglePlayServices)
            PlayGameServices.showAchievements();
    }
}
