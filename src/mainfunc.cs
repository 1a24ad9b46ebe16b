/*
 * Builds a 400-block track in front of gbase, then flies planebase along it with iTween. Start
 * spawns the blocks, points each one at the block before it, and collects their transforms into
 * movepath for the flight. OnDrawGizmos draws the same path in the Scene view. Updatex reads the
 * audio's 64-bin spectrum and adds one row of five bars, one bar per frequency band, with each
 * bar's height set by the average log level of its band.
 */
using UnityEngine;

public class mainfunc : MonoBehaviour {
	/// <summary>
	/// The gblock.
	/// </summary>
	public GameObject gblock;
	
	/// <summary>
	/// The gbase.
	/// </summary>
	public GameObject gbase;
	
	/// <summary>
	/// The block01.
	/// </summary>
	public GameObject block01;
	
	/// <summary>
	/// The block02.
	/// </summary>
	public GameObject block02;
	
	/// <summary>
	/// The block03.
	/// </summary>
	public GameObject block03;
	
	/// <summary>
	/// The planebase.
	/// </summary>
	public GameObject planebase;
	
	/// <summary>
	/// The audio.
	/// </summary>
	public AudioSource audio;
	
	/// <summary>
	/// The spblock.
	/// </summary>
	public GameObject spblock;
	
	/// <summary>
	/// The spblock01.
	/// </summary>
	public GameObject spblock01;
	
	/// <summary>
	/// The spsamples.
	/// </summary>
	float[] spsamples;
	
	/// <summary>
	/// The row of spectrum bars.
	/// </summary>
	int sprow;
	
	/// <summary>
	/// The movepath.
	/// </summary>
	Transform[] movepath = new Transform[400];
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start ()
	{
		// Every fifth index gets a marker block: block03 for the first 200 indices and block01
		// after that. All other indices get block02. For example, i=0 gives block03, i=205 gives
		// block01 and i=7 gives block02.
		for (int i = 0; i < 400; i++) {
			if (i % 5 == 0) {
				if (i < 200) {
					// x swings up to ±50 and y up to ±3 with sin(i/3), and z moves 50 per index.
					// At i=3, sin(1)≈0.841, which gives x+42.1, y+2.52 and z+150.
					gblock = Instantiate (block03, new Vector3 (gbase.transform.position.x + 1 * Mathf.Sin (i / 3f) * 50, gbase.transform.position.y + 1 * Mathf.Sin (i / 3f) * 3, gbase.transform.position.z + 50 * i), gbase.transform.rotation) as GameObject;
				} else {
					gblock = Instantiate (block01, new Vector3 (gbase.transform.position.x + 1 * Mathf.Sin (i / 3f) * 50, gbase.transform.position.y + 1 * Mathf.Sin (i / 3f) * 3, gbase.transform.position.z + 50 * i), gbase.transform.rotation) as GameObject;
				}
			} else {
				gblock = Instantiate (block02, new Vector3 (gbase.transform.position.x + 1 * Mathf.Sin (i / 3f) * 50, gbase.transform.position.y + 1 * Mathf.Sin (i / 3f) * 3, gbase.transform.position.z + 50 * i), gbase.transform.rotation) as GameObject;
			}
			gblock.transform.parent = gbase.transform;
			gblock.name = "gblock" + i;
			if (i > 0) {
				// The previous block is found by the name set just above. Block 0 has no
				// predecessor, so it keeps gbase's rotation.
				gblock.transform.LookAt (GameObject.Find ("gblock" + (i - 1)).transform);
			}
			// movepath is filled in index order, which is also z order, so the flight runs from
			// block 0 to block 399.
			movepath [i] = gblock.transform;
			
		}
		// The move follows all 400 points with linear easing, so 60 seconds works out to about
		// 0.15 s per segment.
		iTween.MoveTo (planebase, iTween.Hash ("path", movepath, "time", 60, "easetype", iTween.EaseType.linear, "lookahead", .0001, "orientToPath", true, "lookTime", .01,"islocal",true,"oncomplete","start"));
	}
	void OnDrawGizmos ()
	{
		if (movepath.Length > 2) {
			iTween.DrawPath (movepath);	
		}
	}
	
	/// <summary>
	/// Updatex this instance.
	/// </summary>
	private void Updatex()
	{
		// The call asks for 64 bins from channel 0 with a Blackman-Harris window. The bands are
		// bins 0–12 (13 bins), then 13–24, 25–36, 37–48 and 49–60 (12 bins each). Bins 61–63 go
		// unused.
		spsamples = audio.GetSpectrumData (64, 0, FFTWindow.BlackmanHarris);
			
		float val = 0.0f;
		for (int i = 0; i < 13; i++) {
			// Each band is averaged in log space. If all 13 bins read 0.01, each log is about
			// -4.605, so the bar's y scale is -4.605.
			val += Mathf.Log (spsamples [i]);
		}
		float averageval = val / 13;
		spblock = Instantiate (spblock01, new Vector3 (gbase.transform.position.x, gbase.transform.position.y, gbase.transform.position.z + 1*sprow), gbase.transform.rotation) as GameObject;
		spblock.transform.parent = gbase.transform;
		spblock.transform.localScale = new Vector3(1,averageval,1);
		spblock.name = "spblock" + sprow;
		
		float val1 = 0.0f;
		for (int i = 13; i < 25; i++) {
			val1 += Mathf.Log (spsamples [i]);
		}
		float averageval1 = val1 / 12;
		// A zero bin makes its log negative infinity and so drags the whole average there. In that
		// case the band falls back to height 1.
		if(averageval1==float.NegativeInfinity)
		{
			averageval1=1;	
		}
		// Bars step 2 units apart in x (0, 2, 4, 6, 8), and each row sits sprow units along z.
		spblock = Instantiate (spblock01, new Vector3 (gbase.transform.position.x + 2, gbase.transform.position.y, gbase.transform.position.z + 1*sprow), gbase.transform.rotation) as GameObject;
		spblock.transform.parent = gbase.transform;
		spblock.transform.localScale = new Vector3(1,averageval1,1);
		
		float val2 = 0.0f;
		for (int i = 25; i < 37; i++) {
			val2 += Mathf.Log (spsamples [i]);
		}
		float averageval2 = val2 / 12;
		if(averageval2==float.NegativeInfinity)
		{
			averageval2=1;	
		}

		spblock = Instantiate (spblock01, new Vector3 (gbase.transform.position.x + 4, gbase.transform.position.y, gbase.transform.position.z + 1*sprow), gbase.transform.rotation) as GameObject;
		spblock.transform.parent = gbase.transform;
		spblock.transform.localScale = new Vector3(1,averageval2,1);
		spblock.name = "spblock" + sprow;
		
		float val3 = 0.0f;
		for (int i = 37; i < 49; i++) {
			val3 += Mathf.Log (spsamples [i]);
		}
		float averageval3 = val3 / 12;
		if(averageval3==float.NegativeInfinity)
		{
			averageval3=1;	
		}
		spblock = Instantiate (spblock01, new Vector3 (gbase.transform.position.x + 6, gbase.transform.position.y, gbase.transform.position.z + 1*sprow), gbase.transform.rotation) as GameObject;
		spblock.transform.parent = gbase.transform;
		spblock.transform.localScale = new Vector3(1,averageval3,1);
		spblock.name = "spblock" + sprow;
		
		float val4 = 0.0f;
		for (int i = 49; i < 61; i++) {
			val4 += Mathf.Log (spsamples [i]);
		}
		float averageval4 = val4 / 12;
		if(averageval4==float.NegativeInfinity)
		{
			averageval4=1;	
		}
		spblock = Instantiate (spblock01, new Vector3 (gbase.transform.position.x + 8, gbase.transform.position.y, gbase.transform.position.z + 1*sprow), gbase.transform.rotation) as GameObject;
		spblock.transform.parent = gbase.transform;
		spblock.transform.localScale = new Vector3(1,averageval4,1);
		spblock.name = "spblock" + sprow;
		Debug.Log("s:"+averageval+":"+averageval1+":"+averageval2+":"+averageval3+":"+averageval4);
		// The next call puts its row one unit further along z.
		sprow++;
	}
}
