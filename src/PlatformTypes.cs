/// <summary>
/// These are the two platform kinds that PlatformChecker tells apart.
/// </summary>
public enum PlatformTypes
{
    Android,
    Other
}
