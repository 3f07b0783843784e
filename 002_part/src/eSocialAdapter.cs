public enum eSocialAdapter
{
    GooglePlayServices
}
