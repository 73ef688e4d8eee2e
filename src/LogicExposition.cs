/// <summary>
/// Two exposition scopes: Scene (0) and Sequence (1).
/// </summary>
public enum LogicExposition
{
    Scene = 0,
    Sequence = 1,
}
