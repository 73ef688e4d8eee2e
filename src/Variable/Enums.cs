/*
 * Declares three enums: six comparison operators, a choice between referring to a variable or to a
 * direct value, and ten value types.
 */
using System;

namespace Variable
{
    public enum VariableCompare
    {
        Equal,
        NotEqual,
        Bigger,
        BiggerOrEqual,
        Smaller,
        SmallerOrEqual
    }
    public enum VariableReference
    {
        Variable,
        Value
    }
    public enum VariableType
    {
        Boolean,
        Integer,
        Float,
        String,
        Vector2,
        Vector3,
        Vector4,
        Color,
        Rect,
        Bounds
    }

}
