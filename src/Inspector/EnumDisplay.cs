namespace Inspector
{
    /// <summary>
    /// Three enum display styles, DropDown, Button and Checkbox, numbered 0 to 2.
    /// </summary>
    public enum EnumDisplay
    {
        DropDown,
        Button,
        Checkbox,
    }
}
