/*
 * Condition that compares one VariableBehaviour's container against either a second variable or an
 * inline VariableContainer, chosen by reference. The Inspect attributes show Condition only once a
 * variable is set, and show Comparaison or Container depending on IsRefVariable. Play reads the
 * current values on every call, so the result follows later changes to either side.
 */
using UnityEngine;
using Inspector;
using Variable;

namespace Logic
{
    [AdvancedInspector]
    [AddComponentMenu("")]
    [Descriptor(Name = "Compare Variable")]
    public class CompareVariableCondition : LogicCondition
    {
        [SerializeField]
        private VariableBehaviour variable;
        [SerializeField]
        private VariableCompare condition;
        [SerializeField]
        private VariableReference reference;
        /// <summary>
        /// Only read when reference is VariableReference.Variable.
        /// </summary>
        [SerializeField]
        private VariableBehaviour comparaison;
        /// <summary>
        /// Inline value used whenever reference is anything other than Variable; it starts non-null
        /// so Play can pass it straight to Compare.
        /// </summary>
        [SerializeField]
        private VariableContainer container = new VariableContainer();

        [Inspect]
        public VariableBehaviour Variable
        {
            get
            {
                return variable;
            }
            set
            {
                variable = value;
            }
        }

        [Restrict("RestrictCondition"), Inspect("IsVariable")]
        public VariableCompare Condition
        {
            get
            {
                return condition;
            }
            set
            {
                condition = value;
            }
        }

        public bool IsVariable()
        {
            return variable != null;
        }

        [Inspect]
        public VariableReference Reference
        {
            get
            {
                return reference;
            }
            set
            {
                reference = value;
            }
        }

        [Inspect("IsRefVariable")]
        public VariableBehaviour Comparaison
        {
            get
            {
                return comparaison;
            }
            set
            {
                comparaison = value;
            }
        }

        public bool IsRefVariable()
        {
            return reference == VariableReference.Variable;
        }

        [DisplayAsParent, Inspect("IsRefVariable", false)]
        public VariableContainer Container
        {
            get
            {
                return container;
            }
            set
            {
                container = value;
            }
        }

        /// <summary>
        /// With no variable set, or in the Variable mode no comparaison, the condition is false.
        /// </summary>
        public override bool Play()
        {
            // && binds tighter than ||, so this reads: no variable, or Variable mode with no
            // comparaison.
            if (variable == null || reference == VariableReference.Variable && comparaison == null)
                return false;

            if (reference == VariableReference.Variable)
            {
                // Compare receives the tested variable first and the right-hand side second, along
                // with the chosen VariableCompare.
                return VariableContainer.Compare(variable.Container, comparaison.Container, condition);
            }
            else
            {
                return VariableContainer.Compare(variable.Container, container, condition);
            }
        }
    }
}
