using UnityEngine;

/// <summary>
/// Camera script: eases the camera after its target every frame, keeping a set distance to the side
/// and a set height above it.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
	public float distance = 10f;
	public float height = 5f;
	public float damping = 3f;

	private Transform target;

	public void SetTarget(Transform newTarget)
	{
		target = newTarget;
	}

	void LateUpdate()
	{
		if(target == null)
		{
			return;
		}

		Vector3 wanted = new Vector3(target.position.x + distance, target.position.y + height, target.position.z);
		transform.position = Vector3.Lerp(transform.position, wanted, Time.deltaTime * damping);
	}
}
