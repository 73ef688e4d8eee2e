/// <summary>
/// Contract for any object with a parameterless Update method.
/// </summary>
public interface IUpdatable
{
    void Update();
}
