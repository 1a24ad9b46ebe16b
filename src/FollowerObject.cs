using UnityEngine;

public class FollowerObject : MonoBehaviour
{
	public Transform followTarget;		//the target to follow

	public float followSpeed = 1;
	public float idealDistance = 10;	//the desired distance in space between this and followTarget

	public float lowerDerivation = 5;
	public float upperDerivation = 5;

	public bool lockX = false;
	public bool lockY = false;
	public bool lockZ = false;

	public void Start()
	{
		if(followTarget == null)
		{
			Debug.Log("Warning: Can not follow a null target");
		}
	} //end Start

	public void FixedUpdate()
	{
		if(followTarget == null)
			return;

		Vector3 position = Vector3.zero;
		// Only z is tracked; x and y are always reset to zero, so the lock flags and deviations
		// have no effect here.
		position.z = followTarget.position.z - idealDistance;

		transform.position = position;
	} //end FixedUpdate

	/// <summary>
	/// Builds a mask with 1 on each unlocked axis; the result is not yet used.
	/// </summary>
	private void FindIdealPosition()
	{
		Vector3 lockVector = Vector3.zero;
		if(!lockX)
		{
			lockVector.x = 1;
		}
		if(!lockY)
		{
			lockVector.y = 1;
		}
		if(!lockZ)
		{
			lockVector.z = 1;
		}
	} //end FindIdealPosition
	
	
} //end FollowerObject
