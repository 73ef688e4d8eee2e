using System;

namespace Variable
{
    /// <summary>
    /// A typed variable value, serializable, that can be compared with and combined with another.
    /// </summary>
    [Serializable]
    public class VariableContainer
    {
        public VariableType type;

        /// <summary>
        /// Raised when Value changes.
        /// </summary>
        public event GenericEventHandler OnValueChanged;

        public object Value
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public static bool Compare(VariableContainer a, VariableContainer b, VariableCompare compare)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Gives the result of applying the action to a with b.
        /// </summary>
        public static VariableContainer Modify(VariableContainer a, VariableContainer b, VariableAction action)
        {
            throw new System.NotImplementedException();
        }
    }
}
