// Stand-in for Prime31's CharacterController2D, written from PlayerController's calls: a box mover
// that casts rays from the edges of its object's Collider2D against the colliders on platformMask.
using System;
using System.Collections.Generic;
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

		private const float Skin = 0.02f;
		private const float RaySpacing = 0.25f;
		private const float WarpDistance = 1000f;

		public LayerMask platformMask = 0;
		/// <summary>The last move over its time step; callers may set it.</summary>
		public Vector3 velocity;
		public CharacterCollisionState2D collisionState = new CharacterCollisionState2D();
		public event Action<RaycastHit2D> onControllerCollidedEvent;

		public bool isGrounded
		{
			get { return collisionState.below; }
		}

		public bool wasGroundedLastFrame { get; private set; }

		/// <summary>
		/// Moves by the delta as far as the masked colliders allow: horizontal rays first, then vertical
		/// rays from the box shifted by the allowed horizontal move (a zero vertical move still probes
		/// the ground by the skin width). Then raises the event once per blocking collider.
		/// </summary>
		public void move(Vector3 deltaMovement)
		{
			wasGroundedLastFrame = collisionState.below;
			collisionState.right = collisionState.left = collisionState.above = collisionState.below = false;
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			Bounds box = GetComponent<Collider2D>().bounds;
			if (deltaMovement.x != 0)
			{
				deltaMovement.x = Cast(box, true, deltaMovement.x, 0, hits);
			}
			deltaMovement.y = Cast(box, false, deltaMovement.y, deltaMovement.x, hits);
			transform.position += deltaMovement;
			if (Time.deltaTime > 0)
			{
				velocity = deltaMovement / Time.deltaTime;
			}
			foreach (RaycastHit2D hit in hits)
			{
				if (onControllerCollidedEvent != null)
				{
					onControllerCollidedEvent(hit);
				}
			}
		}

		/// <summary>Drops the object straight down onto the ground below it, and marks it grounded.</summary>
		public void warpToGrounded()
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			float drop = Cast(GetComponent<Collider2D>().bounds, false, -WarpDistance, 0, hits);
			if (hits.Count > 0)
			{
				transform.position += new Vector3(0, drop, 0);
			}
		}

		/// <summary>
		/// Casts rays along one axis from the box's leading side, inset by the skin width and shifted
		/// across by `shift`; returns the allowed move and adds each collider that stops it to hits.
		/// </summary>
		private float Cast(Bounds box, bool horizontal, float delta, float shift, List<RaycastHit2D> hits)
		{
			float dir = delta > 0 ? 1 : -1;
			float reach = Math.Abs(delta) + Skin;
			float edge = (horizontal ? (dir > 0 ? box.max.x : box.min.x) : (dir > 0 ? box.max.y : box.min.y)) - dir * Skin;
			float from = (horizontal ? box.min.y : box.min.x + shift) + Skin;
			float to = (horizontal ? box.max.y : box.max.x + shift) - Skin;
			int rays = Math.Max(2, (int)Math.Ceiling((to - from) / RaySpacing) + 1);
			List<RaycastHit2D> found = new List<RaycastHit2D>();
			for (int i = 0; i < rays; i++)
			{
				float along = from + (to - from) * i / (rays - 1);
				Vector2 origin = horizontal ? new Vector2(edge, along) : new Vector2(along, edge);
				RaycastHit2D hit = Physics2D.Raycast(origin, horizontal ? new Vector2(dir, 0) : new Vector2(0, dir), reach, platformMask);
				if (hit)
				{
					reach = hit.distance;
					found.Add(hit);
				}
			}
			if (found.Count == 0)
			{
				return delta;
			}
			collisionState.right |= horizontal && dir > 0;
			collisionState.left |= horizontal && dir < 0;
			collisionState.above |= !horizontal && dir > 0;
			collisionState.below |= !horizontal && dir < 0;
			foreach (RaycastHit2D hit in found)
			{
				if (hit.distance <= reach + 1e-4f && !hits.Exists(h => h.collider == hit.collider))
				{
					hits.Add(hit);
				}
			}
			return dir * Math.Max(reach - Skin, 0);
		}
	}
}
