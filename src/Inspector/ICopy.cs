/*
 * Two copy contracts: one asks whether copying to a destination is allowed, the other does it.
 */
namespace Inspector
{
    public interface ICopiable
    {
        bool Copiable(object destination);
    }

    public interface ICopy
    {
        object Copy(object destination);
    }
}
