using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;

	public void SetTarget (Transform newTarget)
	{
		target = newTarget;
	}

	void LateUpdate ()
	{
		if (target == null)
			return;
		// Stands distance behind the target and height above it, looking at it.
		transform.position = target.position - target.forward * distance + Vector3.up * height;
		transform.LookAt (target.position);
	}
}
