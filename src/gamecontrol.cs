using UnityEngine;

/// <summary>
/// Keeps the score, the chain and the remaining time; sits on the object named "GameControl",
/// where the items send their messages.
/// </summary>
public class gamecontrol : MonoBehaviour {
	/// <summary>
	/// The score.
	/// </summary>
	public static int score;
	
	/// <summary>
	/// The chaincount.
	/// </summary>
	public static int chaincount;
	
	/// <summary>
	/// The SE volume.
	/// </summary>
	public static float v_se = 1;
	
	/// <summary>
	/// The remaining time.
	/// </summary>
	public int remaintime;
	
	/// <summary>
	/// Resets the chain.
	/// </summary>
	private void resetchain ()
	{
		chaincount = 0;
	}
	
	/// <summary>
	/// Adds to the remaining time.
	/// </summary>
	/// <param name="rtime">Seconds to add; negative takes time away.</param>
	private void addremaintime (int rtime)
	{
		remaintime += rtime;
	}
	
	/// <summary>
	/// Logs the points the item gave and the score.
	/// </summary>
	/// <param name="item">The item that was taken.</param>
	private void showpoint (GameObject item)
	{
		pointfunc point = item.GetComponent<pointfunc> ();
		Debug.Log ("point:" + (point != null ? point.gpoint : item.GetComponent<pointfunc2> ().gpoint) + " score:" + score);
	}
}
