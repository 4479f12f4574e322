// Stand-in for Prime31's CharacterController2D, written from PlayerController's calls.
using System;
using UnityEngine;

namespace Prime31
{
	public class CharacterController2D : MonoBehaviour
	{
		public class CharacterCollisionState2D
		{
			public bool right;
			public bool left;
			public bool above;
			public bool below;
		}

		public LayerMask platformMask = 0;
		public Vector3 velocity;
		public CharacterCollisionState2D collisionState = new CharacterCollisionState2D();
		public event Action<RaycastHit2D> onControllerCollidedEvent;

		public bool isGrounded
		{
			get { return collisionState.below; }
		}

		public bool wasGroundedLastFrame { get; private set; }

		public void move(Vector3 deltaMovement)
		{
		}

		public void warpToGrounded()
		{
		}
	}
}
