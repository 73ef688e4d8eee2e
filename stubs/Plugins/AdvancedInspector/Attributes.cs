// Stand-in for Advanced Inspector's attributes: editor hints that hold their arguments; Descriptor's Name is also read at run time.
using System;

namespace Inspector
{
    /// <summary>Marks a class to be drawn by Advanced Inspector.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AdvancedInspectorAttribute : Attribute { }

    /// <summary>Shows a member in the inspector, at a level, in an order, or while a method of the owner returns Condition.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
    public class InspectAttribute : Attribute
    {
        public InspectorLevel Level { get; }
        /// <summary>Lower values are drawn first.</summary>
        public int Priority { get; }
        /// <summary>The owner's bool method that decides whether the member is shown; null means always.</summary>
        public string MethodName { get; }
        /// <summary>The value MethodName must return for the member to be shown.</summary>
        public bool Condition { get; } = true;

        public InspectAttribute() { }
        public InspectAttribute(InspectorLevel level) { Level = level; }
        public InspectAttribute(int priority) { Priority = priority; }
        public InspectAttribute(string methodName) { MethodName = methodName; }
        public InspectAttribute(string methodName, bool condition) { MethodName = methodName; Condition = condition; }
        public InspectAttribute(string methodName, int priority) { MethodName = methodName; Priority = priority; }
    }

    /// <summary>A display name and description for a class or a member; LogicBlock.ToString returns the Name.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Property)]
    public class DescriptorAttribute : Attribute
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }

    /// <summary>Lets the inspector create an instance of a derived type for the field.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class CreateDerivedAttribute : Attribute { }

    /// <summary>Draws the members of the value in place of the value itself.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DisplayAsParentAttribute : Attribute { }

    /// <summary>Accepts only assets, not objects of the scene.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class DontAllowSceneObjectAttribute : Attribute { }

    /// <summary>Draws an enum, as flags when Masked.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class EnumAttribute : Attribute
    {
        public bool Masked { get; }

        public EnumAttribute(bool masked) { Masked = masked; }
    }

    /// <summary>Whether the value can be unfolded to show its own members.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ExpandableAttribute : Attribute
    {
        public bool Expandable { get; } = true;

        public ExpandableAttribute() { }
        public ExpandableAttribute(bool expandable) { Expandable = expandable; }
    }

    /// <summary>A help box: a fixed message, or the one a method of the owner returns (null for none).</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class HelpAttribute : Attribute
    {
        /// <summary>The owner's method returning a HelpAttribute, or null when there is nothing to say.</summary>
        public string MethodName { get; }
        public HelpType Type { get; }
        public string Message { get; }

        public HelpAttribute(string methodName) { MethodName = methodName; }
        public HelpAttribute(HelpType type, string message) { Type = type; Message = message; }
    }

    /// <summary>Does not draw the members inherited from the base classes.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class IgnoreBaseAttribute : Attribute { }

    /// <summary>Hides the object picker of a reference field.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class NoPickerAttribute : Attribute { }

    /// <summary>A slider between Min and Max.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class RangeValueAttribute : Attribute
    {
        public float Min { get; }
        public float Max { get; }

        public RangeValueAttribute(float min, float max) { Min = min; Max = max; }
    }

    /// <summary>Not editable: always, or while a bool method of the owner returns true.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ReadOnlyAttribute : Attribute
    {
        /// <summary>The owner's bool method; null means always read-only.</summary>
        public string MethodName { get; }

        public ReadOnlyAttribute() { }
        public ReadOnlyAttribute(string methodName) { MethodName = methodName; }
    }

    /// <summary>Offers only the values a method of the owner returns.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class RestrictAttribute : Attribute
    {
        public string MethodName { get; }

        public RestrictAttribute(string methodName) { MethodName = methodName; }
    }

    /// <summary>Draws the field for the runtime type of its value rather than its declared type.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class RuntimeResolveAttribute : Attribute { }

    /// <summary>Skips the type's own inspector and draws the value with the default one.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class BypassAttribute : Attribute { }

    /// <summary>How a list or array is drawn: a fixed Size (0 for any) and whether it can be reordered.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class CollectionAttribute : Attribute
    {
        public int Size { get; }
        public bool Sortable { get; }

        public CollectionAttribute(int size, bool sortable) { Size = size; Sortable = sortable; }
    }
}
