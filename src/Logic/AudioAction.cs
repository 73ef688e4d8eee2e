/*
 * Plays an AudioItem through AudioManager, placed at the target's transform plus offset and
 * optionally parented to it, or unplaced when no target resolves. Play starts the sound once per
 * Enable, then returns true when it stops, or at once with resolveOnStart; Disable may stop it.
 */
using System;
using UnityEngine;
using Inspector;
using Audio;

namespace Logic
{
	[AddComponentMenu("")]
	[AdvancedInspector]
	[Descriptor(Name = "Audio Action")]
	public class AudioAction : LogicAction
	{
		[SerializeField]
        [DontAllowSceneObject]
		[Inspect]
		AudioItem audioItem;

		[Inspect]
		[SerializeField]
		LogicReference target;

		[Inspect("HasTarget")]
		[SerializeField]
		bool parentToTarget = false;

		[SerializeField]
		[Inspect("HasTarget")]
		Vector3 offset = Vector3.zero;

		[SerializeField]
		[Inspect]
		bool resolveOnStart = false;

		[SerializeField]
		[Inspect]
		bool stopOnResolve = false;

		AudioObject source = null;
		
		/// <summary>
		/// Drives the inspector visibility of parentToTarget and offset, which only matter when
		/// target gives a live GameObject.
		/// </summary>
		bool HasTarget() {
			GameObject gameObject = target;
			
			if (gameObject == null || !gameObject) return false;
			
			return true;
		}
		
		public override void Enable ()
		{
			source = null;
			
			base.Enable ();
		}
	
		public override bool Play ()
		{
			if (audioItem == null) return true;
			
			if (source == null) {
				GameObject logicTarget = target;
				
				if (logicTarget != null) {
					if (parentToTarget)
						source = AudioManager.Play(
							audioItem, 
							logicTarget.transform.TransformPoint(offset),
							logicTarget.transform);
					else
						source = AudioManager.Play(
							audioItem, 
							logicTarget.transform.TransformPoint(offset));
				}
				else source = AudioManager.Play(audioItem);

				if (source == null) return true;
			}
			
			if (resolveOnStart == true) return true;

			return source != null && source.IsPlaying == false;
		}
		
		public override void Disable ()
		{
			if (source != null && stopOnResolve == true)
				source.Stop();
		}
	}
}
