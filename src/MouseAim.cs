using System;
using UnityEngine;

[RequireComponent(typeof(DynamicCamera))]
public class MouseAim : MonoBehaviour
{
	private DynamicCamera dynamicCamera;
	public float xAngle;
	public float yAngle;
	public Vector3 newPosition; //only viewable so it can be viewed in inspector
	public bool isActive = true;
	
	public float xRate = 45.0f;
	public float yRate = 45.0f;
	public float maxYAngle = 60.0f;
	public float minYAngle = -60.0f;
	private float mouseX;
	private float mouseY;
	
	private void Start ()
	{
		dynamicCamera = GetComponent<DynamicCamera>();
	
		if(dynamicCamera == null)
		{
			Debug.Log("Warning: MouseAim must be attached to a DynamicCamera to function. Disabling now.");
			isActive = false;
			return;
		}
	} //end Start
					
	private void FixedUpdate()
	{		
		if(!isActive)
			return;
		
		if(dynamicCamera == null)
		    return;
		
		// Mouse deltas are summed each frame in Update, so each is applied once whatever the frame rate.
		xAngle += mouseX * xRate * Time.deltaTime;
		yAngle += mouseY * yRate * Time.deltaTime;
		mouseX = mouseY = 0;
		
		//clamp the y axis
		if(yAngle > maxYAngle)
		{
			yAngle = maxYAngle;
		}
		else if(yAngle < minYAngle)
		{
			yAngle = minYAngle;
		}
		
		//convert the evelation on the y axis to euler angular stuff so we can do the cool thing
		
		newPosition.x = (float) Math.Cos(DegreesToRadians(xAngle));
		newPosition.z = (float)Math.Sin(DegreesToRadians(xAngle));
		// Pitch sets height only, so the vector is not unit length: at 60 degrees it is about (1,
		// 0.87) long, not scaled down horizontally.
		newPosition.y = (float)Math.Sin(DegreesToRadians(yAngle));
		
		// Unlike FPSCamera, this does not set the camera mode or distances, so those stay as the
		// DynamicCamera has them.
		dynamicCamera.SetManualAngle(newPosition);
		
	} //end FixedUpdate
	
	private void Update ()
	{
		if(!isActive)
			return;
		mouseX += Input.GetAxis ("Mouse X");
		mouseY += Input.GetAxis ("Mouse Y");
	} //end Update
	
	public float DegreesToRadians(float degrees)
	{
		return (float)(degrees * Math.PI / 180);
	} //end DegreesToRadians
	
} //end MouseAim
