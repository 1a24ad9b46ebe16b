using UnityEngine;

/// <summary>
/// Time item that reacts to any trigger contact. It adds gpoint and rtime, then plays a sound.
/// </summary>
public class pointfunc2 : MonoBehaviour {
	/// <summary>
	/// The myobj.
	/// </summary>
	public GameObject myobj;
	
	/// <summary>
	/// The se object.
	/// </summary>
	public GameObject seobj;
	
	/// <summary>
	/// The gpoint.
	/// </summary>
	public int gpoint = 100;
	
	/// <summary>
	/// The remaining time.
	/// </summary>
	public int rtime = 15;
	
	/// <summary>
	/// The SE object string.
	/// </summary>
	public string seobjstr = "GameSE2";
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start ()
	{
		seobj = GameObject.Find (seobjstr);
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update ()
	{
		transform.Rotate (0, 0, 5);
	}
	
	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="other">Other.</param>
	void OnTriggerEnter (Collider other)
	{
		gamecontrol.score += gpoint;
		if (gamecontrol.score < 0) {
			gamecontrol.score = 0;	
		}
		GameObject.Find ("GameControl").SendMessage ("addremaintime", rtime);
		GameObject.Find ("GameControl").SendMessage ("showpoint", gameObject);
		// The float cast keeps the fraction that integer division would drop. Pitch rises with
		// gpoint: 100 gives 2.05, 2000 gives 3.0.
		seobj.audio.pitch = 2 + (float)gpoint / 2000;
		seobj.audio.volume = gamecontrol.v_se;
		seobj.audio.Play ();
		Destroy (myobj);
	}
}
