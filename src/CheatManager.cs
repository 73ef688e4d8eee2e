using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Collects the debug commands marked with CheatAttribute, for the cheat panel, and runs a method
/// command when its key is pressed with its modifier held.
/// </summary>
public class CheatManager : Manager<CheatManager>
{
    public enum ECheatType
    {
        Method,
        Property
    }

    /// <summary>
    /// One command: its attribute and whether it is a method or a property.
    /// </summary>
    public class CheatInfo
    {
        public CheatAttribute cheatAttribute;
        public ECheatType cheatType;
        /// <summary>
        /// The method a method command runs.
        /// </summary>
        public MethodInfo methodInfo;
    }

    /// <summary>
    /// A command on a property, whose value can be read and set.
    /// </summary>
    public class PropertyCheatInfo : CheatInfo
    {
        public PropertyInfo propertyInfo;

        /// <summary>
        /// The value of a static property, or of the property on the live object of its type.
        /// </summary>
        public object GetValue()
        {
            return propertyInfo.GetValue(Target(propertyInfo.GetGetMethod(true)), null);
        }

        /// <summary>
        /// Sets the value, on the same object that GetValue reads.
        /// </summary>
        public void SetValue(object value)
        {
            propertyInfo.SetValue(Target(propertyInfo.GetSetMethod(true)), value, null);
        }
    }

    private List<CheatInfo> cheats;

    private void Awake()
    {
        cheats = GetCheats();
    }

    /// <summary>
    /// Every method and property of the game marked with CheatAttribute.
    /// </summary>
    public List<CheatInfo> GetCheats()
    {
        const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        List<CheatInfo> found = new List<CheatInfo>();
        foreach (Type type in typeof(CheatManager).Assembly.GetTypes())
        {
            foreach (MethodInfo method in type.GetMethods(flags))
            {
                CheatAttribute attribute = (CheatAttribute)Attribute.GetCustomAttribute(method, typeof(CheatAttribute));
                if (attribute != null)
                    found.Add(new CheatInfo { cheatAttribute = attribute, cheatType = ECheatType.Method, methodInfo = method });
            }
            foreach (PropertyInfo property in type.GetProperties(flags))
            {
                CheatAttribute attribute = (CheatAttribute)Attribute.GetCustomAttribute(property, typeof(CheatAttribute));
                if (attribute != null)
                    found.Add(new PropertyCheatInfo { cheatAttribute = attribute, cheatType = ECheatType.Property, propertyInfo = property });
            }
        }
        return found;
    }

    private void Update()
    {
        foreach (CheatInfo cheat in cheats)
        {
            CheatAttribute attribute = cheat.cheatAttribute;
            if (cheat.cheatType != ECheatType.Method || attribute.CheatKey == KeyCode.None || !Input.GetKeyDown(attribute.CheatKey))
                continue;
            if (attribute.CheatModifierKey != KeyCode.None && !Input.GetKey(attribute.CheatModifierKey))
                continue;
            string keys = attribute.CheatModifierKey != KeyCode.None ? attribute.CheatModifierKey + "+" + attribute.CheatKey : attribute.CheatKey.ToString();
            Debug.Log("Cheat: " + attribute.CheatName + "(" + keys + ")");
            cheat.methodInfo.Invoke(Target(cheat.methodInfo), null);
        }
    }

    /// <summary>
    /// Null for a static member, else the live object of the member's type.
    /// </summary>
    private static object Target(MethodInfo member)
    {
        return member.IsStatic ? null : FindObjectOfType(member.DeclaringType);
    }
}
