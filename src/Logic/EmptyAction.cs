/*
 * An action that does nothing: Play returns true on every call.
 */
using System;
using UnityEngine;
using Inspector;

namespace Logic
{
	[AddComponentMenu("")]
	[Descriptor(Name = "Empty Action")]
	public class EmptyAction : LogicAction
	{
		//
		// Events
		//
		public override bool Play ()
		{
			return true;
		}
	}
}
