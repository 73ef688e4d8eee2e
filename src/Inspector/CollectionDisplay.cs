namespace Inspector
{
    /// <summary>
    /// Three collection display styles: List (0), DropDown (1) and Button (2).
    /// </summary>
    public enum CollectionDisplay
    {
        List,
        DropDown,
        Button,
    }
}
