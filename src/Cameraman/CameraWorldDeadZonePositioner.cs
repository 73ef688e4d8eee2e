using UnityEngine;
using Inspector;

namespace Cameraman
{
	///<summary>
	/// This is a remplacment for FOLLOW mode, using a dead zone area and pushing it farer.
	///</summary>
	[Descriptor(
		Name = "World Dead Zone Positioner",
		Description = "Follow a target with a 3D Dead Zone around it.")]
	[AddComponentMenu("")]
	public class CameraWorldDeadZonePositioner : CameraPositioner
	{
		/// <summary>
		/// Maximal target change angle within dead zone
		/// </summary>
		[Inspect]
		public float angle = 45;
		[Inspect]
		public float distance = 5;
		[Inspect]
		public float reachTime = 0.25f;

		/// <summary>
		/// The target whose position is used by the camera to follow
		/// </summary>
		[Inspect]
		[CreateDerived]
		public CameraTarget target;
		[Inspect]
		[CreateDerived]
		public CameraTarget deadZoneTarget;
		[Inspect]
		[ReadOnly]
		private bool dead;

		private float timer;

		private Vector3 deadPosition;
		private Vector3 previousPosition;
		private Vector3 previousDirection;

		public override void Init()
		{
			// Seeds the follow state; a zero previousDirection marks that no movement direction is
			// known yet.
			if (target != null)
				previousPosition = target.GetPosition();
			previousDirection = Vector3.zero;
			dead = false;
		}

		public override CameraTransform Process(CameraTransform transform)
		{
			if (target == null || deadZoneTarget == null)
				return transform;

			Vector3 position = target.GetPosition();

			Vector3 deadPos = deadZoneTarget.GetPosition();
			Vector3 direction;
			// Movement under 0.01 units counts as standing still: the previous direction and dead
			// state are kept.
			if (Vector3.Distance(deadPos, previousPosition) > 0.01f)
			{
				direction = (previousPosition - deadPos).normalized;
				// A change of heading sharper than angle degrees freezes the camera at
				// deadPosition.
				if (Vector3.Angle(direction, previousDirection) > angle)
				{
					dead = true;
				}
				else
				{
					dead = false;
				}
				
			}
			else
			{
				direction = previousDirection;
			}			
			// Once the dead-zone target strays more than distance from the last recorded point,
			// release and blend in over reachTime.
			if (dead && Vector3.Distance(deadPos, previousPosition) > distance)
			{
				timer = reachTime;
				dead = false;
			}

			if (dead)
			{
				transform.position = deadPosition;
			}
			else
			{
				timer -= Time.deltaTime;
				if(timer > 0.0f)
				{
					// Blend weight rises from 0 to 1 as timer runs down, e.g. reachTime 0.25 and
					// timer 0.1 give 0.6.
					position = Vector3.Lerp(transform.position, position, 1.0f - timer / reachTime); //Target too close, avoid sticking
				}
				deadPosition = position;
				transform.position = position;

				// Only updated while live, so while frozen the distance is measured from where the
				// freeze began.
				previousPosition = deadPos;
				previousDirection = direction;
			}
			return transform;
		}
	}
}
