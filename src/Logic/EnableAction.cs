/*
 * Sets the enabled property, through reflection, on every component of a chosen type across a list
 * of target GameObjects. The type is stored in a TypeWrapper and picked in the inspector from the
 * list ValidComponents builds; Play applies activate in one pass and returns true.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Inspector;
using Utils;

namespace Logic
{
	[AddComponentMenu("")]
	[Descriptor(Name = "Enable Component")]
	[AdvancedInspector]
	public class EnableAction : LogicAction
	{
		[SerializeField]
		[Inspect]
		bool activate = true;
		
		[SerializeField]
		TypeWrapper type = new TypeWrapper();
		
		[Restrict("ValidComponents")]
		[Inspect]
		public Type Type {
			get {
				return type.Type;
			}
			set {
				type.Type = value;
			}
		}
		
		[SerializeField]
		[Inspect]
		LogicReference[] targets;
		
		/// <summary>
		/// Collects every concrete Component subclass in the loaded assemblies that has a property
		/// named enabled, sorted by type name, as the choices for Type.
		/// </summary>
		public IList ValidComponents() {
			List<object> types = new List<object>();
			
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies()) {
				foreach (var type in assembly.GetTypes()) {
					var prop = type.GetProperty("enabled");
					
					if (typeof(Component).IsAssignableFrom(type) &&
					    type != typeof(Component) && !type.IsAbstract &&
					    prop != null) {
						types.Add(type);
					}
				}
			}
			
			// Sort it out
			Comparison<object> comp = delegate(object x, object y) {
				return String.Compare(x.ToString(), y.ToString());
			};
			
			types.Sort(comp);
			
			return types;
		}
	
		public override bool Play ()
		{
			for (int i = 0; i < targets.Length; i++) {
				GameObject gameObject = targets[i];

				// A null entry is skipped; the targets after it are still set.
				if (gameObject == null) continue;
				
				foreach (var component in gameObject.GetComponents(type.Type))
				{
					// Looked up on each component's runtime type, because GetComponents also
					// returns subclasses of the chosen type.
					var prop = component.GetType().GetProperty("enabled");

					if (prop != null)
					{
						prop.SetValue(component, activate, null);
					}
				}
			}
			
			return true;
		}	
	}
}
