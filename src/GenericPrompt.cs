using UI;

/// <summary>
/// Modal prompt that shows one of a few canned messages, whose texts TextManager holds.
/// </summary>
public class GenericPrompt : View
{
    public enum CannedMessage
    {
        QUIT_GAME,
        UNAVAILABLE_CONTENT
    }

    public static void Pop(CannedMessage message)
    {
        throw new System.NotImplementedException();
    }
}
