/// <summary>
/// SocialManager.ShowAchievements acts only for GooglePlayServices.
/// </summary>
public enum eSocialAdapter
{
    GooglePlayServices
}
