using UnityEngine;

/// <summary>
/// Turns mouse motion into yaw and pitch each physics step and hands the camera a look direction
/// with all distances at zero.
/// </summary>
[RequireComponent(typeof(DynamicCamera))]
public class FPSCamera : MonoBehaviour
{
	private DynamicCamera dynamicCamera;
	private float startingRotation;
	private float xAngle;
	private float yAngle;
	private float mouseX;
	private float mouseY;
	public bool isActive = true;
	public float maxYAngle = 60.0f;
	public float minYAngle = -60.0f;
	public float xSpeed = 90.0f;
	public float ySpeed = 45.0f;
	
	private void Start()
	{
		dynamicCamera = GetComponent<DynamicCamera>();
		if(dynamicCamera == null)
		{
			Debug.Log("Warning: FPSCamera is not attached to a dynamic camera. Disabling now.");
			isActive = false;
		}
	} //end Start

	private void ApplyCameraSettings()
	{
		dynamicCamera.SetMinimumDistance(0);
		dynamicCamera.SetIdealDistance(0);
		dynamicCamera.SetMaximumDistance(0);
	} //end ApplyCameraSettings

	private void FixedUpdate()
	{
		if(!isActive)
			return;

		ApplyCameraSettings();

		// Mouse axes are per-frame deltas, summed in Update so that each is applied once whatever
		// the frame rate; scaling by deltaTime inside FixedUpdate ties turn speed to the fixed step.
		xAngle += mouseX * xSpeed * Time.deltaTime;
		yAngle += mouseY * ySpeed * Time.deltaTime;
		mouseX = mouseY = 0;
		
		//y axis range limit
		if(yAngle > maxYAngle)
		{
			yAngle = maxYAngle;
		}
		else if(yAngle < minYAngle)
		{
			yAngle = minYAngle;
		}
		
		// Keeps yaw within (-360, 360) so it does not grow without bound; the sign is kept.
		xAngle = (xAngle % 360.0f);
		Transform primaryTarget = dynamicCamera.GetPrimaryTarget();
		// Yaw overwrites the target's whole rotation, so any roll or pitch it had is lost.
		primaryTarget.rotation = Quaternion.AngleAxis(xAngle, primaryTarget.up);
		
		//Save the rotation, rotate to set the angle, 
		//    set the desired angle and then reset the rotation
		Quaternion oldRotation = primaryTarget.rotation;
		// Negative pitch so moving the mouse up tilts the view upward.
		primaryTarget.Rotate(-yAngle, 0, 0);
		dynamicCamera.SetCameraMode(DynamicCamera.CameraMode.ManualAbsolute);
		dynamicCamera.SetManualAngle(primaryTarget.forward);
		// Only the forward vector is wanted; restoring leaves the target yawed but not pitched.
		primaryTarget.rotation = oldRotation;
	} //end FixedUpdate

	private void Update ()
	{
		if(!isActive)
			return;
		mouseX += Input.GetAxis ("Mouse X");
		mouseY += Input.GetAxis ("Mouse Y");
	} //end Update
	
} //end FPSCamera
