namespace Inspector
{
    // All the supported style for a text field
    public enum TextFieldType
    {
        /// <summary>
        /// Standard is 0, the default; reordering members changes the stored numbers.
        /// </summary>
        Standard,
        Password,
        Area,
        Tag,
        File,
        Folder,
    }
}
