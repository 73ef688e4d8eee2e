/*
 * Writes into a target VariableBehaviour the result of VariableContainer.Modify for the chosen
 * VariableAction. Each operand comes either from another variable's Container or from an inline
 * VariableContainer, chosen by Reference1 and Reference2. Set and the To actions combine the
 * target's own value with the first operand; Addition, Division, Multiplication and Substraction
 * combine two operands and need the second. The public properties and their predicate methods
 * decide which fields the inspector shows, and Play applies the result once per call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Inspector;
using Variable;

namespace Logic
{
	[AddComponentMenu("")]
	[Descriptor(Name = "Modify Variable")]
    [AdvancedInspector]
	public class ModifyVariableAction : LogicAction
	{
		/// <summary>
		/// Variable that receives the result; Play returns false without one.
		/// </summary>
		[SerializeField]
		VariableBehaviour target;
		
		[SerializeField]
		VariableAction action;
        
		/// <summary>
		/// Variable makes source1 the first operand; any other value uses container1.
		/// </summary>
		[SerializeField]
		VariableReference reference1;
		
		[SerializeField]
		VariableBehaviour source1;
		
		[SerializeField]
		VariableContainer container1;
        
		/// <summary>
		/// Like reference1, but only Value selects container2, and it is consulted only for the
		/// two-operand actions.
		/// </summary>
		[SerializeField]
		VariableReference reference2;
		
		[SerializeField]
		VariableBehaviour source2;
		
		[SerializeField]
		VariableContainer container2 = new VariableContainer();


		#region Inspector - Properties

        /// <summary>
        /// Target VariableBehaviour
        /// </summary>
        [Inspect]
		public VariableBehaviour Target {
			get {
				return target;
			}
			set {
				target = value;
			}
		}
		
        /// <summary>
        /// Action to perform in the VariableBehaviour
        /// </summary>
        [Restrict("RestrictAction")]
        [Inspect("IsTarget")]
        public VariableAction Action {
            get {
                return action;
            }
            set {
                action = value;
            }
        }
        
        public bool IsTarget() {
            return target != null;
        }

        /// <summary>
        /// Lists the actions allowed for the target's type, empty with no target. Boolean, Bounds
        /// and Rect allow only Set; String adds Addition and AdditionTo; every other type allows
        /// all nine actions.
        /// </summary>
        public IList RestrictAction() {
            var restricted = new List<object>();

            if (target == null) {
                return restricted;
            }
            
            restricted.Add(VariableAction.Set);
            
            if (target.Type != VariableType.Boolean &&
                target.Type != VariableType.Bounds &&
                target.Type != VariableType.Rect) {
                restricted.Add(VariableAction.Addition);
                restricted.Add(VariableAction.AdditionTo);

                if (target.Type != VariableType.String) {
                    restricted.Add(VariableAction.Division);
                    restricted.Add(VariableAction.DivisionTo);
                    restricted.Add(VariableAction.Multiplication);
                    restricted.Add(VariableAction.MultiplicationTo);
                    restricted.Add(VariableAction.Substraction);
                    restricted.Add(VariableAction.SubstractionTo);
                }
            }
            
            return restricted;
        }
		
        /// <summary>
        /// Specify where to find the source value (as a Variable or as a Reference)
        /// </summary>
        [Inspect]
        public VariableReference Reference1 {
            get {
                return reference1;
            }
            set {
                reference1 = value;
            }
        }

        /// <summary>
        /// First source as a VariableBehaviour
        /// </summary>
        [Inspect("IsRefVariable")]
        public VariableBehaviour Source1 {
            get {
                return source1;
            }
            set {
                source1 = value;
            }
        }

        /// <summary>
        /// Also gates Container1, which is shown for every reference1 other than Variable.
        /// </summary>
        public bool IsRefVariable() {
            return reference1 == VariableReference.Variable;
        }

        /// <summary>
        /// First source as a VariableContainer
        /// </summary>
        [Inspect("IsRefVariable", false)]
        [DisplayAsParent]
        public VariableContainer Container1 {
            get {
                return container1;
            }
            set {
                container1 = value;
            }
        }

        /// <summary>
        /// Specify where to find the second source value (as a Variable or as a Reference)
        /// </summary>
        [Inspect("ShowSecondReference")]
        public VariableReference Reference2 {
            get {
                return reference2;
            }
            set {
                reference2 = value;
            }
        }

        /// <summary>
        /// True for the four actions that take two operands, so Reference2 is shown only for those.
        /// </summary>
        public bool ShowSecondReference() {
            if (action == VariableAction.Addition ||
                action == VariableAction.Division ||
                action == VariableAction.Multiplication ||
                action == VariableAction.Substraction) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Second source as a VariableBehaviour
        /// </summary>
        [Inspect("ShowSecondVariable")]
        public VariableBehaviour Source2 {
            get {
                return source2;
            }
            set {
                source2 = value;
            }
        }

        /// <summary>
        /// False unless a second operand is needed; then true when reference2 is Variable,
        /// mirroring ShowSecondContainer for Value.
        /// </summary>
        public bool ShowSecondVariable() {
            if (ShowSecondReference() == false) {
                return false;
            }
            
            return reference2 == VariableReference.Variable;
        }

        /// <summary>
        /// Second source as a VariableContainer
        /// </summary>
        [Inspect("ShowSecondContainer")]
        [DisplayAsParent]
        public VariableContainer Container2 {
            get {
                return container2;
            }
            set {
                container2 = value;
            }
        }

        public bool ShowSecondContainer() {
            if (ShowSecondReference() == false) {
                return false;
            }
            
            return reference2 == VariableReference.Value;
        }
        
        #endregion

		
		/// <summary>
		/// Warns in the inspector when source1 and target differ in type; it checks only source1,
		/// and returns null when either is missing.
		/// </summary>
		public HelpAttribute Help() {
			if (source1 == null || target == null) {
				return null;
			}
			
			// The warning only advises; Play still runs Modify on mismatched types.
			if (source1.Type != target.Type) {
				return new HelpAttribute(HelpType.Warning, "The target variable and the source variable are not from the same type. Be sure their type can be implicitly cast from one to another.");
			}
			
			return null;
		}

        //
        // Events
        //
        public override bool Play ()
        {
            // A missing target or a missing source variable returns false and changes nothing.
            if (target == null) return false;
            
            VariableContainer value1;

            if (reference1 == VariableReference.Variable) {
                if (source1 == null) return false;

                value1 = source1.Container;
            }
            else {
                value1 = container1;
            }

            // These actions pass the target's current container as the first argument and value1
            // as the second, so the old value takes part in the result.
            if (action == VariableAction.AdditionTo ||
                action == VariableAction.DivisionTo ||
                action == VariableAction.MultiplicationTo ||
                action == VariableAction.SubstractionTo ||
                action == VariableAction.Set) {

                target.Container = VariableContainer.Modify(target.Container, value1, action);
            }
            else {
                VariableContainer value2;

                // Same lookup as the first operand, done only for the two-operand actions, so
                // source2 may be unset for the others.
                if (reference2 == VariableReference.Variable) {
                    if (source2 == null) return false;

                    value2 = source2.Container;
                }
                else {
                    value2 = container2;
                }

                // The target's old value is not used here: with Addition, value1 holding 2 and
                // value2 holding 3, the target receives whatever Modify returns for 2 and 3.
                target.Container = VariableContainer.Modify(value1, value2, action);
            }

            return true;
        }
	}
}
