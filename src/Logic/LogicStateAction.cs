/*
 * Base for scriptable actions that act on a given root GameObject.
 */
using UnityEngine;

namespace Logic
{
	public abstract class LogicStateAction : ScriptableComponent
	{
		public abstract void Play(GameObject root);
	}
}
