using UnityEngine;

/// <summary>
/// Streams the track in 15-block chunks every 5 seconds, so it never builds the whole track at
/// once.
/// </summary>
public class mainfunc2 : MonoBehaviour
{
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
	/// The smovepath.
	/// </summary>
	Transform[] smovepath = new Transform[30];
	
	/// <summary>
	/// The movepath.
	/// </summary>
	Transform[] movepath = new Transform[15];
	
	/// <summary>
	/// The nextmovepath.
	/// </summary>
	Transform[] nextmovepath = new Transform[15];
	
	/// <summary>
	/// The block's place in the chunk being built.
	/// </summary>
	int chunkblock;
	
	/// <summary>
	/// The number of the next chunk's first block.
	/// </summary>
	int chunkstart;
	
	/// <summary>
	/// The spsamples2.
	/// </summary>
	float[][] spsamples2 = new float[1000][];
	
	/// <summary>
	/// The time of the last tick.
	/// </summary>
	float lasttick;
	
	/// <summary>
	/// The number of the setup frame and ticks so far.
	/// </summary>
	int tickcount;
	
	/// <summary>
	/// The spcount.
	/// </summary>
	int spcount;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		// tickcount counts the setup frame and each 5-second tick. lasttick holds the time of
		// the last tick.
		tickcount = 0;
		lasttick = Time.time;
		Debug.Log ("d:" + Time.time);
	}
	
	/// <summary>
	/// Raises the draw gizmos event.
	/// </summary>
	void OnDrawGizmos ()
	{
		if (movepath.Length > 2) {
		}
	}
	
	/// <summary>
	/// Fixeds the update.
	/// </summary>
	void FixedUpdate ()
	{
		// Runs only on the first fixed frame. It lays a straight 30-block run-in from z -1500 to
		// -50 and flies it over 10 seconds.
		if (tickcount < 1) {
			tickcount++;
			Debug.Log ("READY TO BEGIN.");
			for (int i = 0; i < 30; i++) {
				
				// These blocks are left unnamed, so the "gblock" lookups and deletes below never
				// touch them.
				gblock = Instantiate (block02, new Vector3 (0, 0, -1500 + i * 50), gbase.transform.rotation) as GameObject;
				gblock.transform.parent = gbase.transform;
				smovepath [i] = gblock.transform;
			}
			iTween.MoveTo (planebase, iTween.Hash ("path", smovepath, "time", 10, "easetype", iTween.EaseType.linear, "lookahead", .0001, "orientToPath", true, "lookTime", .01, "islocal", true, "movetopath", false));
		}
		
		if (Time.time - lasttick > 5) {
			tickcount++;
			lasttick = Time.time;
			for (int j = 0; j < 15; j++) {
				// The chunk built on the previous tick becomes the path flown on this tick.
				movepath [j] = nextmovepath [j];
			}
			// On the first tick (tickcount 2) nextmovepath is still empty. The flight starts on
			// the next tick, once a chunk exists.
			if (tickcount >= 3) {
				iTween.MoveTo (planebase, iTween.Hash ("path", movepath, "time", 5, "easetype", iTween.EaseType.linear, "lookahead", .0001, "orientToPath", true, "lookTime", .01, "islocal", true, "movetopath", true));
				for (int j = 0; j < 15; j++) {
					// chunkblock still holds 15 from the last build loop, so this removes
					// gblock(chunkstart-45) through gblock(chunkstart-31). That is the chunk two
					// behind the one now flown. With chunkstart = 60 it removes gblock15 to gblock29.
					// On early ticks the names are negative and no block has them.
					Destroy (GameObject.Find ("gblock" + (chunkblock + chunkstart + j - 60)));	
				}
			}
			for (chunkblock =0; chunkblock < 15; chunkblock++) {
				if (chunkblock % 5 == 0) {
					// chunkstart only changes between chunks, and is a multiple of 15. So the
					// block03/block01 switch and the fifth-block pattern match those in mainfunc.
					if (chunkstart < 200) {
						gblock = Instantiate (block03, new Vector3 (gbase.transform.position.x + 1 * Mathf.Sin ((chunkstart + chunkblock) / 3f) * 50, gbase.transform.position.y + 1 * Mathf.Sin ((chunkstart + chunkblock) / 3f) * 3, gbase.transform.position.z + 50 * (chunkstart + chunkblock)), gbase.transform.rotation) as GameObject;
					} else {
						gblock = Instantiate (block01, new Vector3 (gbase.transform.position.x + 1 * Mathf.Sin ((chunkstart + chunkblock) / 3f) * 50, gbase.transform.position.y + 1 * Mathf.Sin ((chunkstart + chunkblock) / 3f) * 3, gbase.transform.position.z + 50 * (chunkstart + chunkblock)), gbase.transform.rotation) as GameObject;
					}
				} else {
					gblock = Instantiate (block02, new Vector3 (gbase.transform.position.x + 1 * Mathf.Sin ((chunkstart + chunkblock) / 3f) * 50, gbase.transform.position.y + 1 * Mathf.Sin ((chunkstart + chunkblock) / 3f) * 3, gbase.transform.position.z + 50 * (chunkstart + chunkblock)), gbase.transform.rotation) as GameObject;
				}
				gblock.transform.parent = gbase.transform;
				gblock.name = "gblock" + (chunkblock+chunkstart);
				if (chunkblock > 0) {
					// Only blocks inside a chunk face their predecessor. The first block of each
					// chunk keeps gbase's rotation.
					gblock.transform.LookAt (GameObject.Find ("gblock" + (chunkblock+chunkstart - 1)).transform);
				}
				nextmovepath [chunkblock] = gblock.transform;
				
			
				
			}
			// chunkblock ends at 15, so chunkstart moves to the start of the next chunk.
			chunkstart += chunkblock;
			Debug.Log("spcount:"+spcount);
			float spsum=0;
			// Sums bin 0 of every spectrum frame stored since the last tick. With a 0.02 s fixed
			// step, that is about 250 frames per 5 seconds, within the 1000 slots.
			for(int x=0;x<spcount;x++)
			{
				spsum+=spsamples2[x][0];
			}
			Debug.Log("xl:"+spsum);
			
			// spcount restarts each tick, so only the frames since the last tick are stored.
			spcount=0;
		}
		float[] spframe=audio.GetSpectrumData (64, 0, FFTWindow.BlackmanHarris);
		if(spframe.Length>0&&spframe!=null)
		{
			
		spsamples2[spcount]=audio.GetSpectrumData (64, 0, FFTWindow.BlackmanHarris);
		}
		spcount++;
	}
	/// <summary>
	/// Same five-band spectrum display as in mainfunc.
	/// </summary>
	void Updatex ()
	{
		spsamples = audio.GetSpectrumData (64, 0, FFTWindow.BlackmanHarris);
			
		float val = 0.0f;
		for (int i = 0; i < 13; i++) {
			val += Mathf.Log (spsamples [i]);
		}
		float averageval = val / 13;
		spblock = Instantiate (spblock01, new Vector3 (gbase.transform.position.x, gbase.transform.position.y, gbase.transform.position.z + 1 * sprow), gbase.transform.rotation) as GameObject;
		spblock.transform.parent = gbase.transform;
		spblock.transform.localScale = new Vector3 (1, averageval, 1);
		spblock.name = "spblock" + sprow;
		
		float val1 = 0.0f;
		for (int i = 13; i < 25; i++) {
			val1 += Mathf.Log (spsamples [i]);
		}
		float averageval1 = val1 / 12;
		if (averageval1 == float.NegativeInfinity) {
			averageval1 = 1;	
		}
		spblock = Instantiate (spblock01, new Vector3 (gbase.transform.position.x + 2, gbase.transform.position.y, gbase.transform.position.z + 1 * sprow), gbase.transform.rotation) as GameObject;
		spblock.transform.parent = gbase.transform;
		spblock.transform.localScale = new Vector3 (1, averageval1, 1);
		
		float val2 = 0.0f;
		for (int i = 25; i < 37; i++) {
			val2 += Mathf.Log (spsamples [i]);
		}
		float averageval2 = val2 / 12;
		if (averageval2 == float.NegativeInfinity) {
			averageval2 = 1;	
		}
		
		spblock = Instantiate (spblock01, new Vector3 (gbase.transform.position.x + 4, gbase.transform.position.y, gbase.transform.position.z + 1 * sprow), gbase.transform.rotation) as GameObject;
		spblock.transform.parent = gbase.transform;
		spblock.transform.localScale = new Vector3 (1, averageval2, 1);
		spblock.name = "spblock" + sprow;
		
		float val3 = 0.0f;
		for (int i = 37; i < 49; i++) {
			val3 += Mathf.Log (spsamples [i]);
		}
		float averageval3 = val3 / 12;
		if (averageval3 == float.NegativeInfinity) {
			averageval3 = 1;	
		}
		spblock = Instantiate (spblock01, new Vector3 (gbase.transform.position.x + 6, gbase.transform.position.y, gbase.transform.position.z + 1 * sprow), gbase.transform.rotation) as GameObject;
		spblock.transform.parent = gbase.transform;
		spblock.transform.localScale = new Vector3 (1, averageval3, 1);
		spblock.name = "spblock" + sprow;
		
		float val4 = 0.0f;
		for (int i = 49; i < 61; i++) {
			val4 += Mathf.Log (spsamples [i]);
		}
		float averageval4 = val4 / 12;
		if (averageval4 == float.NegativeInfinity) {
			averageval4 = 1;	
		}
		spblock = Instantiate (spblock01, new Vector3 (gbase.transform.position.x + 8, gbase.transform.position.y, gbase.transform.position.z + 1 * sprow), gbase.transform.rotation) as GameObject;
		spblock.transform.parent = gbase.transform;
		spblock.transform.localScale = new Vector3 (1, averageval4, 1);
		spblock.name = "spblock" + sprow;
		Debug.Log ("s:" + averageval + ":" + averageval1 + ":" + averageval2 + ":" + averageval3 + ":" + averageval4);
		sprow++;
	}
}
