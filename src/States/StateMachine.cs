namespace States
{
    /// <summary>
    /// Machine that moves between States and reports changes through StateEventHandler.
    /// </summary>
    public class StateMachine
    {
    }
}
