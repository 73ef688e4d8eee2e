/*
 * Reference kinds: GameObject (0), Reference (1) and Actor (2).
 */
namespace Logic
{
    public enum ReferenceType
    {
        GameObject = 0,
        Reference = 1,
        Actor = 2,
    }
}
