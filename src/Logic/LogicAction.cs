/*
 * Base for logic blocks run as actions, adding nothing to LogicBlock.
 */
using UnityEngine;

namespace Logic
{
	public abstract class LogicAction : LogicBlock
	{
	}
}
