/*
 * Marks a method or property as a cheat with a display name and an optional key and modifier key;
 * KeyCode.None means no binding.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

[AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
public class CheatAttribute : Attribute
{
    private KeyCode cheatKey;
    private KeyCode cheatModifierKey;
    private string cheatName = string.Empty;

    /// <summary>
    /// Both keys default to KeyCode.None, which CheatContent treats as unbound when it builds the
    /// label.
    /// </summary>
    public CheatAttribute(string cheatName, KeyCode cheatKey = KeyCode.None, KeyCode cheatModifierKey = KeyCode.None)
    {
        this.cheatName = cheatName;
        this.cheatKey = cheatKey;
        this.cheatModifierKey = cheatModifierKey;
    }

    public string CheatName => cheatName;

    public KeyCode CheatKey => cheatKey;

    public KeyCode CheatModifierKey => cheatModifierKey;
}
