using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Collects the debug commands marked with CheatAttribute, for the cheat panel.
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
    }

    /// <summary>
    /// A command on a property, whose value can be read and set.
    /// </summary>
    public class PropertyCheatInfo : CheatInfo
    {
        public PropertyInfo propertyInfo;

        public object GetValue()
        {
            throw new System.NotImplementedException();
        }
    }

    public List<CheatInfo> GetCheats()
    {
        throw new System.NotImplementedException();
    }
}
