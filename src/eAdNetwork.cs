/// <summary>
/// SuperSonic is the only ad network this enum names.
/// </summary>
public enum eAdNetwork
{
    SuperSonic
}
