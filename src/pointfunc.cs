using UnityEngine;

/// <summary>
/// Score item that reacts only to the object named "wing4"; itemtype picks the spin, the points and
/// the sound pitch.
/// </summary>
public class pointfunc : MonoBehaviour {
	/// <summary>
	/// The myobj.
	/// </summary>
	public GameObject myobj;
	
	/// <summary>
	/// The se object.
	/// </summary>
	public GameObject seobj;
	
	/// <summary>
	/// 1:good ,2:max good ,3:bad ,4:vlong time
	/// </summary>
	public int itemtype;
	
	/// <summary>
	/// The remaining time.
	/// </summary>
	public int rtime;
	
	/// <summary>
	/// The gpoint.
	/// </summary>
	public int gpoint = 100;
	
	/// <summary>
	/// The SE object string.
	/// </summary>
	public string seobjstr = "GameSE1";
	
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
		if (itemtype == 1) {
			transform.Rotate (0, 0, -1);
		} else if (itemtype == 2) {
			
			transform.Rotate (0, 0, 1);
			// Scale pulses between 2 and 4 on x and y, about 0.8 times per second.
			transform.localScale = new Vector3 (Mathf.Sin (Time.time * 5f) * 1 + 3, Mathf.Sin (Time.time * 5f) * 1 + 3, 1);
		} else if (itemtype == 4) {
			transform.Rotate (0, 0, 5);
		}
	}
	
	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="other">Other.</param>
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "wing4") {
			if (itemtype != 3) {
				// The chain bonus is added to the gpoint field itself. With gpoint 100 and
				// chaincount 2, this item scores 300 and chaincount becomes 3.
				gpoint += gamecontrol.chaincount * 100;
				gamecontrol.chaincount += 1;
			}
			gamecontrol.score += gpoint;
			// Score is clamped at zero, so a negative gpoint never leaves it below 0.
			if (gamecontrol.score < 0) {
				gamecontrol.score = 0;	
			}
			// The 1.3 default must be set before the type 2 and type 3 overrides below.
			seobj.audio.pitch = 1.3f;
			seobj.audio.volume = gamecontrol.v_se;
			if (itemtype == 2) {
				seobj.audio.pitch = 1.5f;
			}
			if (itemtype == 3) {
				seobj.audio.pitch = 1.0f;
				
				GameObject.Find ("GameControl").SendMessage ("resetchain");
				GameObject.Find ("GameControl").SendMessage ("addremaintime", rtime);
			} else if (itemtype == 4) {
				GameObject.Find ("GameControl").SendMessage ("addremaintime", rtime);
			}
			GameObject.Find ("GameControl").SendMessage ("showpoint", gameObject);
			seobj.audio.Play ();
			Destroy (myobj);
		} else if (itemtype != 3) {
			// Contact by anything other than wing4 resets the chain, except on type 3 items.
			GameObject.Find ("GameControl").SendMessage ("resetchain", gameObject);
		}
	}
}
