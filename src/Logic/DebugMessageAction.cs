/*
 * Holds a TextID message and a DebugType set in the inspector; Play returns true on every call.
 */
using UnityEngine;
using Inspector;
using Localization;

namespace Logic
{
	[AddComponentMenu("")]
	[AdvancedInspector]
	[Descriptor(Name = "Debug Message")]
	public class DebugMessageAction : LogicAction
	{
		[Inspect]
		[SerializeField]
		TextID message;

		[SerializeField]
		[Inspect]
		DebugType type;
		
		//
		// Events
		//
		public override bool Play ()
		{
			return true;
		}
	}
}
