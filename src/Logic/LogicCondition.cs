/*
 * Base for logic blocks tested as conditions; adds nothing to LogicBlock.
 */
using UnityEngine;

namespace Logic
{
	public abstract class LogicCondition : LogicBlock
	{
	}
}
