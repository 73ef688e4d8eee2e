/// <summary>
/// Map icon kinds, with NONE first as the default value 0.
/// </summary>
public enum MapIconType
{
    NONE,
    CITIZEN,
    MAGIC_BALL,
    SHOP,
    GAMCHA,
    GUMBALL,
    JANICE,
}
