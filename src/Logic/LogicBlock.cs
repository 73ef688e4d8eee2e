/*
 * Base for conditions and actions. It finds its actor by asking its Owner, when that is an
 * ILogicOwner, and builds the actors it may use from the global actors plus the owner's.
 * Subclasses override the Init, Enable, Draw, Disable and Copy hooks as needed and must implement
 * Play.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;
using Inspector;

using Object = UnityEngine.Object;

namespace Logic
{
	[AdvancedInspector]
	public abstract class LogicBlock : ComponentMonoBehaviour, ILogicOwner
	{
		public LogicActor Actor
		{
			get
			{
				ILogicOwner logicOwner = Owner as ILogicOwner;

				if (logicOwner != null)
					return logicOwner.Actor;
				else
					return null;
			}
		}

		public LogicActor[] AvailableActors
		{
			get
			{
				List<LogicActor> actors = new List<LogicActor>();
				// Global actors always come first; the owner's follow only when Owner is an
				// ILogicOwner.
				actors.AddRange(GlobalManager.GlobalActors);

				if (Owner == null)
					return actors.ToArray();

				ILogicOwner logicOwner = Owner as ILogicOwner;
				if (logicOwner == null)
					return actors.ToArray();

				actors.AddRange(logicOwner.AvailableActors);
				return actors.ToArray();
			}
		}

		public virtual void Init()
		{
		}

		public virtual void Enable()
		{
		}

		public virtual void Draw()
		{
		}

		public virtual void Disable()
		{
		}

		public virtual void Copy()
		{
		}

		public abstract bool Play();

		public override string ToString()
		{
			// The inherited flag lets a subclass without its own Descriptor show its base's name.
			object[] attributes = GetType().GetCustomAttributes(typeof(DescriptorAttribute), true);
			if (attributes.Length == 0)
				return base.ToString();

			DescriptorAttribute descriptor = attributes[0] as DescriptorAttribute;
			return descriptor.Name;
		}
	}
}
