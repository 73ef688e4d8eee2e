/*
 * Serializable choice of how to reach a GameObject: through an actor, a GUID-based
 * GameObjectReference or a direct link, selected by type.
 */
using System;
using UnityEngine;

namespace Logic
{
	[Serializable]
	public class LogicReference
	{
		public ReferenceType type;
		
		public GameObject gameObject;
		public GameObjectReference gameObjectReference;
		public LogicActor actor;
		
		public static implicit operator GameObject(LogicReference reference)
		{
			// Only the field matching type is read; an unmatched type yields null.
			if(reference.type == ReferenceType.Actor)
			{
				if(reference.actor == null)
					return null;
				
				return reference.actor.Instance;
			}
			else if(reference.type == ReferenceType.Reference)
				return (GameObject)reference.gameObjectReference;
			else if(reference.type == ReferenceType.GameObject)
				return reference.gameObject;
			
			return null;
		}
	}
	
}
