namespace Events
{
    /// <summary>
    /// Data carried by an event, passed to EventDataHandler.
    /// </summary>
    public class EventData
    {
    }
}
