/*
 * Reports whether target's MouseUpAsButton event has fired since the last Enable: Enable clears
 * the flag and subscribes Click, Disable unsubscribes, and Play returns the flag, or false with no
 * target.
 */
using UnityEngine;
using Inspector;
using Events;

namespace Logic
{
	[AddComponentMenu("")]
	[Descriptor(Name = "Clicked Condition")]
	public class ClickedCondition : LogicCondition
	{
		[SerializeField]
		[Inspect]
		EventRouter target;
	
		bool clicked = false;
		
		public override void Enable ()
		{
			base.Enable ();
			clicked = false;
			if (target != null)
				target.MouseUpAsButton += Click;
		}
		
		public override void Disable ()
		{
			base.Disable ();
			if (target != null)
				target.MouseUpAsButton -= Click;
		}
	
		public override bool Play ()
		{
			if (target == null) return false;
			
			return clicked;
		}
		
		protected void Click (object sender)
		{
			clicked = true;
		}
	}
}
