public enum eAdNetwork
{
    SuperSonic
}
