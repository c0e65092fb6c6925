// A stand-in for the Unity engine: bodies and colliders keep their state; only rays are cast, against boxes.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public float mass = 1;
	}

	public class Collider : Component
	{
	}

	public class WheelCollider : Collider
	{
		public float steerAngle;
		public float motorTorque;
		public float brakeTorque;
		public float rpm;
	}

	public class CharacterController : Collider
	{
		public void SimpleMove (Vector3 speed)
		{
			transform.position += new Vector3 (speed.x, 0, speed.z) * Time.deltaTime;
		}
	}

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public struct ContactPoint
	{
		public Collider thisCollider;
		public Collider otherCollider;
		public Vector3 point;
		public Vector3 normal;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public struct Ray
	{
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest active collider whose box (centre position, size localScale) the ray enters within maxDistance;
		/// a box that holds the origin is not hit.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit ();
			Vector3 dir = direction / direction.magnitude;
			foreach (Collider collider in GameObject.scene.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<Collider> ())) {
				Vector3 centre = collider.transform.position, size = collider.transform.localScale;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int axis = 0; axis < 3; axis++) {
					float near = (centre [axis] - size [axis] / 2 - origin [axis]) / dir [axis];
					float far = (centre [axis] + size [axis] / 2 - origin [axis]) / dir [axis];
					enter = Math.Max (enter, Math.Min (near, far));
					exit = Math.Min (exit, Math.Max (near, far));
				}
				if (enter > 0 && enter <= exit && enter <= maxDistance) {
					maxDistance = enter;
					hitInfo.collider = collider;
					hitInfo.point = origin + dir * enter;
				}
			}
			return hitInfo.collider != null;
		}
	}
}
