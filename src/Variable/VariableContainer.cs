using System;
using System.Globalization;
using UnityEngine;

namespace Variable
{
    /// <summary>
    /// A typed variable value, serializable, that can be compared with and combined with another.
    /// Each type keeps its value in its own serialized field; Value reads and writes the one of the
    /// current type.
    /// </summary>
    /// <remarks>
    /// A value of another type is cast to the variable's type as C# and the engine cast implicitly
    /// (an Integer to a Float, between vectors, between Vector4 and Color), and any value can become a
    /// String as its text; any other cast throws InvalidCastException.
    /// </remarks>
    [Serializable]
    public class VariableContainer
    {
        public VariableType type;

        [SerializeField] private bool booleanValue;
        [SerializeField] private int integerValue;
        [SerializeField] private float floatValue;
        [SerializeField] private string stringValue = string.Empty;
        [SerializeField] private Vector2 vector2Value;
        [SerializeField] private Vector3 vector3Value;
        [SerializeField] private Vector4 vector4Value;
        [SerializeField] private Color colorValue;
        [SerializeField] private Rect rectValue;
        [SerializeField] private Bounds boundsValue;

        /// <summary>
        /// Raised when Value changes; setting the value it already holds raises nothing.
        /// </summary>
        public event GenericEventHandler OnValueChanged;

        public object Value
        {
            get
            {
                switch (type)
                {
                    case VariableType.Boolean: return booleanValue;
                    case VariableType.Integer: return integerValue;
                    case VariableType.Float: return floatValue;
                    case VariableType.String: return stringValue;
                    case VariableType.Vector2: return vector2Value;
                    case VariableType.Vector3: return vector3Value;
                    case VariableType.Vector4: return vector4Value;
                    case VariableType.Color: return colorValue;
                    case VariableType.Rect: return rectValue;
                    default: return boundsValue;
                }
            }
            set
            {
                object cast = Cast(value, type);
                if (Equals(cast, Value))
                    return;

                switch (type)
                {
                    case VariableType.Boolean: booleanValue = (bool)cast; break;
                    case VariableType.Integer: integerValue = (int)cast; break;
                    case VariableType.Float: floatValue = (float)cast; break;
                    case VariableType.String: stringValue = (string)cast; break;
                    case VariableType.Vector2: vector2Value = (Vector2)cast; break;
                    case VariableType.Vector3: vector3Value = (Vector3)cast; break;
                    case VariableType.Vector4: vector4Value = (Vector4)cast; break;
                    case VariableType.Color: colorValue = (Color)cast; break;
                    case VariableType.Rect: rectValue = (Rect)cast; break;
                    default: boundsValue = (Bounds)cast; break;
                }

                if (OnValueChanged != null)
                    OnValueChanged();
            }
        }

        /// <summary>
        /// Compares a with b cast to a's type; two numbers compare by value whatever their types. Equal
        /// and NotEqual apply to every type (floats and vectors within float precision); the orderings
        /// apply to numbers and to strings (ordinal order) and throw ArgumentException for the other
        /// types.
        /// </summary>
        public static bool Compare(VariableContainer a, VariableContainer b, VariableCompare compare)
        {
            if (a == null || b == null)
                throw new ArgumentNullException(a == null ? "a" : "b");

            int order;
            if (IsNumber(a.type) && IsNumber(b.type))
            {
                // Numbers compare by value whatever their types, so 3 is bigger than 2.5.
                double left = Convert.ToDouble(a.Value), right = Convert.ToDouble(b.Value);
                bool exact = a.type == VariableType.Integer && b.type == VariableType.Integer;
                order = (exact ? left == right : Mathf.Approximately((float)left, (float)right)) ? 0 : left.CompareTo(right);
            }
            else
            {
                object left = a.Value, right = Cast(b.Value, a.type);
                if (compare == VariableCompare.Equal)
                    return Same(left, right);
                if (compare == VariableCompare.NotEqual)
                    return !Same(left, right);
                if (a.type != VariableType.String)
                    throw new ArgumentException(compare + " does not apply to " + a.type + " variables");
                order = string.CompareOrdinal((string)left, (string)right);
            }

            switch (compare)
            {
                case VariableCompare.Equal: return order == 0;
                case VariableCompare.NotEqual: return order != 0;
                case VariableCompare.Bigger: return order > 0;
                case VariableCompare.BiggerOrEqual: return order >= 0;
                case VariableCompare.Smaller: return order < 0;
                default: return order <= 0;
            }
        }

        /// <summary>
        /// Gives the result of applying the action to a with b: a new variable of a's type holding a op b,
        /// with b cast to a's type. The 'To' forms compute the same as the plain ones (their caller passes
        /// the target as a); Set gives b. Addition applies to numbers, strings (appended), vectors and
        /// colours; the other operations to numbers, vectors and colours, component by component.
        /// Any other pairing throws InvalidOperationException; an Integer divided by zero throws
        /// DivideByZeroException.
        /// </summary>
        public static VariableContainer Modify(VariableContainer a, VariableContainer b, VariableAction action)
        {
            if (a == null || b == null)
                throw new ArgumentNullException(a == null ? "a" : "b");

            VariableContainer result = new VariableContainer();
            result.type = a.type;
            object right = Cast(b.Value, a.type);

            if (action == VariableAction.Set)
            {
                result.Value = right;
                return result;
            }

            char op;
            switch (action)
            {
                case VariableAction.Addition:
                case VariableAction.AdditionTo: op = '+'; break;
                case VariableAction.Substraction:
                case VariableAction.SubstractionTo: op = '-'; break;
                case VariableAction.Multiplication:
                case VariableAction.MultiplicationTo: op = '*'; break;
                default: op = '/'; break;
            }

            switch (a.type)
            {
                case VariableType.Integer:
                    result.Value = Apply(op, (int)a.Value, (int)right);
                    break;
                case VariableType.Float:
                    result.Value = Apply(op, (float)a.Value, (float)right);
                    break;
                case VariableType.String:
                    if (op != '+')
                        throw Unsupported(action, a.type);
                    result.Value = (string)a.Value + (string)right;
                    break;
                case VariableType.Vector2:
                case VariableType.Vector3:
                case VariableType.Vector4:
                case VariableType.Color:
                    float[] x = Components(a.Value), y = Components(right);
                    for (int i = 0; i < x.Length; i++)
                        x[i] = Apply(op, x[i], y[i]);
                    result.Value = FromComponents(x, a.type);
                    break;
                default:
                    throw Unsupported(action, a.type);
            }
            return result;
        }

        private static bool IsNumber(VariableType type)
        {
            return type == VariableType.Integer || type == VariableType.Float;
        }

        private static Exception Unsupported(VariableAction action, VariableType type)
        {
            return new InvalidOperationException(action + " does not apply to " + type + " variables");
        }

        private static int Apply(char op, int x, int y)
        {
            switch (op)
            {
                case '+': return x + y;
                case '-': return x - y;
                case '*': return x * y;
                default: return x / y;
            }
        }

        private static float Apply(char op, float x, float y)
        {
            switch (op)
            {
                case '+': return x + y;
                case '-': return x - y;
                case '*': return x * y;
                default: return x / y;
            }
        }

        private static bool Same(object x, object y)
        {
            if (x is Vector2 || x is Vector3 || x is Vector4 || x is Color)
            {
                float[] p = Components(x), q = Components(y);
                for (int i = 0; i < p.Length; i++)
                    if (!Mathf.Approximately(p[i], q[i]))
                        return false;
                return true;
            }
            return Equals(x, y);
        }

        /// <summary>
        /// The value as the given type, by the implicit casts only (see the class remarks).
        /// </summary>
        private static object Cast(object value, VariableType to)
        {
            if (to == VariableType.String)
            {
                if (value == null || value is string)
                    return value;
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            if (value == null)
                throw new InvalidCastException("A " + to + " variable cannot hold null");

            switch (to)
            {
                case VariableType.Boolean:
                    if (value is bool) return value;
                    break;
                case VariableType.Integer:
                    if (value is int) return value;
                    break;
                case VariableType.Float:
                    if (value is float) return value;
                    if (value is int) return (float)(int)value;
                    break;
                case VariableType.Vector2:
                case VariableType.Vector3:
                case VariableType.Vector4:
                case VariableType.Color:
                    bool vector = value is Vector2 || value is Vector3 || value is Vector4;
                    bool castable = to == VariableType.Color ? value is Color || value is Vector4 : vector || (to == VariableType.Vector4 && value is Color);
                    if (castable)
                        return FromComponents(Components(value), to);
                    break;
                case VariableType.Rect:
                    if (value is Rect) return value;
                    break;
                case VariableType.Bounds:
                    if (value is Bounds) return value;
                    break;
            }
            throw new InvalidCastException("A " + value.GetType().Name + " cannot be cast to a " + to + " variable");
        }

        private static float[] Components(object value)
        {
            if (value is Vector2)
            {
                Vector2 v = (Vector2)value;
                return new[] { v.x, v.y, 0f, 0f };
            }
            if (value is Vector3)
            {
                Vector3 v = (Vector3)value;
                return new[] { v.x, v.y, v.z, 0f };
            }
            if (value is Color)
            {
                Color c = (Color)value;
                return new[] { c.r, c.g, c.b, c.a };
            }
            Vector4 w = (Vector4)value;
            return new[] { w.x, w.y, w.z, w.w };
        }

        private static object FromComponents(float[] c, VariableType type)
        {
            switch (type)
            {
                case VariableType.Vector2: return new Vector2(c[0], c[1]);
                case VariableType.Vector3: return new Vector3(c[0], c[1], c[2]);
                case VariableType.Vector4: return new Vector4(c[0], c[1], c[2], c[3]);
                default: return new Color(c[0], c[1], c[2], c[3]);
            }
        }
    }
}
