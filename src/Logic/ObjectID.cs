/*
 * Stores a GUID as a ScriptableObject kept in a GameObject's Metadata under the ObjectID key, and
 * maps GUIDs back to objects passing ActiveInScene. In play mode lookups go through a static
 * dictionary filled by Refresh; outside play mode every lookup scans all loaded GameObjects.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Logic
{
	[System.Serializable]
	public class ObjectID : ScriptableObject
	{
	    [SerializeField]
	    private byte[] id = new byte[0];
		/// <summary>
		/// Shared by all lookups; objects loaded after it is filled are found only after another
		/// Refresh call.
		/// </summary>
		private static Dictionary<Guid, GameObject> objects = new Dictionary<Guid, GameObject>();

		public const string TAG = "ObjectID";

        public Guid ID
        {
            get
            {
                if (id.Length != 16)
                    return Guid.Empty;

                return new Guid(id);
            }
            set
            {
                id = value.ToByteArray();
            }
        }

		public static void Refresh()
		{
			objects.Clear();

            GameObject[] gobjs = Resources.FindObjectsOfTypeAll<GameObject>();
            for (int i = 0, imax = gobjs.Length; i < imax; i++)
			{
                GameObject o = gobjs[i];

				if (!o.ActiveInScene())
					continue;
				
				Guid id = GetID(o);
				if (id == Guid.Empty)
					continue;

                // Add needs each GUID to be unique among the scanned objects; a repeated one
                // throws.
                objects.Add(id, o);
			}
		}
		
		public static Guid GetID(GameObject o)
		{
			if (o == null)
				return Guid.Empty;

            // Metadata.GetComponent adds a hidden Metadata component when none exists, so asking
            // for an ID also leaves one on the object.
            Metadata metadata = Metadata.GetComponent(o);
            if (metadata == null)
                return Guid.Empty;

            ScriptableObject so;
            if (!metadata.Data.TryGetValue(TAG, out so))
				return Guid.Empty;
			
			ObjectID oid = so as ObjectID;
			if(oid == null)
				return Guid.Empty;

            return oid.ID;
        }
		
        public static GameObject GetObject(Guid id)
		{
            // Jump to optimized method while playing
            if (Application.isPlaying)
            {
                // The cache is built only when empty; a GUID missing from it returns null without
                // refreshing.
                if (objects == null || objects.Count == 0)
                    Refresh();

                if (!objects.ContainsKey(id))
                    return null;

                return objects[id];
            }
            
            // Fallback for editor loop (tagging objects)
            GameObject[] gobjs = Resources.FindObjectsOfTypeAll<GameObject>();
            for (int i = 0, imax = gobjs.Length; i < imax; i++)
            {
                GameObject o = gobjs[i];

                if (!o.ActiveInScene())
                    continue;

                Guid oid = GetID(o);
                if (oid == Guid.Empty)
                    continue;

                if (oid == id)
                    return o;
            }
			
			return null;
		}
	}
}
