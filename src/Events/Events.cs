/*
 * Declares a handler signature that carries EventData, plus integer event IDs 1 to 4 for start,
 * end, pause and unpause.
 */
namespace Events
{
    public delegate void EventDataHandler(object sender, EventData value);

    public static class EventID
    {
        public const int GAME_START = 1;
        public const int GAME_END = 2;
        public const int GAME_PAUSE = 3;
        public const int GAME_UNPAUSE = 4;
    }
}
