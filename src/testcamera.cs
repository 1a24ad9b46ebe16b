using UnityEngine;

public class testcamera : MonoBehaviour {
	/// <summary>
	/// The rb.
	/// </summary>
	public Rigidbody rb;
	
	/// <summary>
	/// The target.
	/// </summary>
	public GameObject target;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
	
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		// Each frame turns 7% of the remaining angle toward the target. The turn eases out, and
		// its speed depends on frame rate.
		transform.rotation = Quaternion.Slerp (transform.rotation,Quaternion.LookRotation(target.transform.position-transform.position),0.07f);
	}
}
