/*
 * Shows one cheat as a UI row. Init stores the cheat info and writes its name and key binding into
 * the label. For property cheats it also shows the input field filled with the current value.
 * ActivateCheat parses the field text by the property's type and writes it back, while method
 * cheats do nothing here.
 */
using System;
using TMPro;
using UI;
using UnityEngine;

public class CheatContent : MonoBehaviour
{
    private CheatManager.CheatInfo cheatInfo;

    public TextMeshProUGUI text;
    public UInputField inputField;

    public void Init(CheatManager.CheatInfo cheatInfo)
    {
        this.cheatInfo = cheatInfo;
        string name = cheatInfo.cheatAttribute.CheatName;
        // The modifier is shown only together with a key, giving for example "Toggle Cheat
        // Panel(LeftAlt+C)"; a modifier alone adds nothing to the label.
        if (cheatInfo.cheatAttribute.CheatModifierKey != KeyCode.None &&
            cheatInfo.cheatAttribute.CheatKey != KeyCode.None)
        {
            name += $"({cheatInfo.cheatAttribute.CheatModifierKey}+{cheatInfo.cheatAttribute.CheatKey})";
        }
        else if (cheatInfo.cheatAttribute.CheatKey != KeyCode.None)
        {
            name += $"({cheatInfo.cheatAttribute.CheatKey})";
        }

        text.text = name;

        // The input field is only switched on here, so for other cheat types it keeps the active
        // state the prefab has.
        if (cheatInfo.cheatType == CheatManager.ECheatType.Property)
        {
            inputField.gameObject.SetActive(true);
            inputField.Input.text = ((CheatManager.PropertyCheatInfo)cheatInfo).GetValue().ToString();
        }
    }

    public void ActivateCheat()
    {
        switch (cheatInfo.cheatType)
        {
            case CheatManager.ECheatType.Method:
                break;
            case CheatManager.ECheatType.Property:
                ExecutePropertyCheat();
                break;
            default:
                break;
        }
    }

    void ExecutePropertyCheat()
    {
        object value = null;

        var propertyInfo = ((CheatManager.PropertyCheatInfo)cheatInfo).propertyInfo;

        // Property types other than string, int, float and bool leave value null, and that null is
        // passed to SetValue.
        if (propertyInfo.PropertyType == typeof(string))
        {
            value = inputField.Input.text;
        }
        else if (propertyInfo.PropertyType == typeof(int))
        {
            // Int32.Parse and Single.Parse use the current culture and throw FormatException on
            // text that is not a number.
            value = Int32.Parse(inputField.Input.text);
        }
        else if (propertyInfo.PropertyType == typeof(float))
        {
            value = Single.Parse(inputField.Input.text);
        }
        else if (propertyInfo.PropertyType == typeof(bool))
        {
            // Any text other than "true", in any letter case, gives false; "yes", for example,
            // gives false.
            value = inputField.Input.text.ToLower() == "true";
        }

        ((CheatManager.PropertyCheatInfo)cheatInfo).SetValue(value);
    }
}
