namespace States
{
    /// <summary>
    /// One state of a StateMachine.
    /// </summary>
    public class State
    {
    }
}
