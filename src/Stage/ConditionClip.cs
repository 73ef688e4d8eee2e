using Logic;
using UnityEngine;

namespace Stage
{
	/// <summary>
	/// StageCondition node.
	/// </summary>
	[Inspector.AdvancedInspector]
	public class ConditionClip : StageClip
	{
		[Inspector.Inspect]
		[Inspector.DisplayAsParent]
		public LogicCondition condition;
		[Inspector.Inspect]
		public bool inversed;
		[Inspector.Inspect]
		public bool waitForCondition = true;

		/// <summary>
		/// Override playing flow.
		/// </summary>
		public override void Run()
		{
			base.Run();
			// With waitForCondition off, the clip posts and resolves on the first run whatever the
			// condition returns, unless the base run has already posted a jump (the clip is then Disable).
			if(!waitForCondition && state != ClipState.Resolved && state != ClipState.Disable)
			{
				Post();
				state = ClipState.Resolved;
			}
		}

		/// <summary>
		/// Draw the gui in editor.
		/// </summary>
		public override void Draw()
		{
			condition.Draw();
		}

		/// <summary>
		/// Initialize this instance.
		/// </summary>
		public override void Init()
		{
			base.Init();
			condition.Init();
		}

		/// <summary>
		/// Enable this instance.
		/// </summary>
		public override void Enable()
		{
			base.Enable();
			condition.Enable();
		}

		/// <summary>
		/// Override processing flow.
		/// </summary>
		protected override bool Play()
		{
			bool result = condition.Play();
			// Inversed makes the clip complete when the condition is false.
			if(inversed)
				return !result;
			return result;
		}

		public override void Stop()
		{
			base.Stop();
			condition.Disable();
		}

		public override void Copy()
		{
			// Gives the copied clip its own condition instance so edits to one clip do not affect
			// the other.
			condition = (LogicCondition)condition.Instantiate();
			condition.Owner = this;
			condition.Copy();
		}

		public override string ToString()
		{
			if(!condition)
				return "Condition Missing";
			return condition.ToString();
		}
	}
}
