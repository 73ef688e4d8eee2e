using Logic;
using UnityEngine;

namespace Stage
{
	/// <summary>
	/// Stage action node.
	/// </summary>
	[Inspector.AdvancedInspector]
	public class ActionClip : StageClip
	{
		/// <summary>
		/// Drawn in place of the clip so the action's fields appear as the clip's own.
		/// </summary>
		[Inspector.Inspect]
		[Inspector.DisplayAsParent]
		public LogicAction action;

		/// <summary>
		/// Override initialize.
		/// </summary>
		public override void Init()
		{
			base.Init();
			action.Init();
		}

		/// <summary>
		/// Overrides enable.
		/// </summary>
		public override void Enable()
		{
			base.Enable();
			action.Enable();
		}

		/// <summary>
		/// Overrides process.
		/// </summary>
		protected override bool Play()
		{
			return action.Play();
		}

		/// <summary>
		/// Draw editor gui.
		/// </summary>
		public override void Draw()
		{
			action.Draw();
		}

		/// <summary>
		/// Resets this node.
		/// </summary>
		public override void Stop()
		{
			base.Stop();
			action.Disable();
		}

		/// <summary>
		/// Copy this instance.
		/// </summary>
		public override void Copy()
		{
			// Swaps in a separate copy of the action and re-owns it, so a copied clip never shares
			// or drives the original clip's action.
			action = (LogicAction)action.Instantiate();
			action.Owner = this;
			action.Copy();
		}

		public override string ToString()
		{
			if(!action)
				return "Action Missing";
			return action.ToString();
		}
	}
}
