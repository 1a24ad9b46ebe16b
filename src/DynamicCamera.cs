using UnityEngine;

/// <summary>
/// Stands the camera back from its primary target along a look direction each frame: the target's
/// forward when following, the manual angle in ManualAbsolute.
/// </summary>
public class DynamicCamera : MonoBehaviour
{
	public enum CameraMode
	{
		Follow,
		ManualAbsolute
	}

	private Vector3 manualAngle;
	public Transform primaryTarget;
	public CameraMode cameraMode = CameraMode.Follow;
	public float minimumDistance = 2.0f;
	public float idealDistance = 5.0f;
	public float maximumDistance = 10.0f;

	public void SetMinimumDistance(float distance)
	{
		minimumDistance = distance;
	} //end SetMinimumDistance

	public void SetIdealDistance(float distance)
	{
		idealDistance = distance;
	} //end SetIdealDistance

	public void SetMaximumDistance(float distance)
	{
		maximumDistance = distance;
	} //end SetMaximumDistance

	public Transform GetPrimaryTarget()
	{
		return primaryTarget;
	} //end GetPrimaryTarget

	public void SetCameraMode(CameraMode mode)
	{
		cameraMode = mode;
	} //end SetCameraMode

	public void SetManualAngle(Vector3 angle)
	{
		manualAngle = angle;
	} //end SetManualAngle

	private void LateUpdate()
	{
		// Without a target the camera stays where it is.
		if(primaryTarget == null)
			return;

		Vector3 direction = primaryTarget.forward;
		if(cameraMode == CameraMode.ManualAbsolute)
		{
			// A zero manual angle normalizes to zero, which puts the camera on the target.
			direction = manualAngle.normalized;
		}

		// The ideal distance yields to the bounds: an ideal of 50 with a maximum of 10 stands the
		// camera 10 back.
		float distance = Mathf.Clamp(idealDistance, minimumDistance, maximumDistance);
		transform.position = primaryTarget.position - direction * distance;
		// The camera faces along the look direction, so the target is straight ahead.
		transform.rotation = Quaternion.LookRotation(direction);
	} //end LateUpdate

} //end DynamicCamera
