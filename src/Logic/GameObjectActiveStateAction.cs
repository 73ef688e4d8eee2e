using Logic;
using UnityEngine;

namespace Logic
{
	public class GameObjectActiveStateAction : LogicStateAction
	{
		public string path;
		public bool activate;
		
		/// <summary>
		/// Path segments are read relative to root; ".." moves up a level. A segment that matches
		/// nothing is skipped, so the walk stays on the last object it found.
		/// </summary>
		public override void Play(GameObject root)
		{
			string[] list = path.Split(new char[] { '/' });
			
			// Get the root
			Transform t = root.transform;
			
			// Browse each children
			for(int i = 0; i < list.Length; i++)
			{
				if(list[i] == "..")
				{
					// Go up 1 level
					if(t.parent != null)
						t = t.parent;
				}
				else
				{
					// Get child
					Transform child = t.Find(list[i]);
					
					// Test found
					if(child != null)
						t = child;
				}
			}
			
			// Test target found
			if(t == null)
				return;
			
			// Set activation state
			t.gameObject.SetActive(activate);
		}
	}
}
