/*
 * Serializable handle to a scene GameObject by its ObjectID GUID, stored as raw bytes alongside
 * the object's name and scene at capture time; conversions to and from GameObject go through
 * ObjectID.
 */
using System;
using UnityEngine;
using Inspector;

namespace Logic
{
	[Serializable]
	[AdvancedInspector]
	public class GameObjectReference
	{
		public string name;
		
		[SerializeField]
		private byte[] id = new byte[0];
		
		public Guid ID
		{
			get
			{
				// The default empty array, or any length other than 16, reads as Guid.Empty.
				if(id.Length != 16)
					return Guid.Empty;
				
				return new Guid(id);
			}
			set
			{
				id = value.ToByteArray();
			}
		}
		
		public string characterID = String.Empty;
		
		public string scene = String.Empty;
		
		public static implicit operator GameObject(GameObjectReference reference)
		{
			return ObjectID.GetObject(reference.ID);	
		}
		
		public static implicit operator GameObjectReference(GameObject gameObject)
		{
			GameObjectReference reference = new GameObjectReference();
			
			if(gameObject != null)
			{
				// characterID keeps its default; this conversion does not set it.
				reference.ID = ObjectID.GetID(gameObject);
				reference.name = gameObject.name;
				reference.scene = Application.loadedLevelName;
			}
			else
			{
				reference.ID = Guid.Empty;
				reference.name = string.Empty;
				reference.scene = string.Empty;
			}
			
			return reference;
		}
	}
}
