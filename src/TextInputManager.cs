using System;

/// <summary>
/// Manages the on-screen keyboard used for text entry.
/// </summary>
public class TextInputManager : Manager<TextInputManager>
{
    [NonSerialized]
    public bool keyboardIsActive;

    /// <summary>
    /// Closes the on-screen keyboard.
    /// </summary>
    public void Hide()
    {
        keyboardIsActive = false;
    }
}
