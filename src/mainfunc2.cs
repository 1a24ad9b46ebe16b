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
	/// The b.
	/// </summary>
	int b;
	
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
	/// The a.
	/// </summary>
	int a;
	
	/// <summary>
	/// The c.
	/// </summary>
	int c;
	
	/// <summary>
	/// The spsamples2.
	/// </summary>
	float[][] spsamples2 = new float[1000][];
	
	/// <summary>
	/// The deltacount.
	/// </summary>
	float deltacount;
	
	/// <summary>
	/// The firstflag.
	/// </summary>
	int firstflag;
	
	/// <summary>
	/// The spcount.
	/// </summary>
	int spcount;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		// firstflag counts the setup frame and each 5-second tick. deltacount holds the time of
		// the last tick.
		firstflag = 0;
		deltacount = Time.time;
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
		if (firstflag < 1) {
			firstflag++;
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
		
		if (Time.time - deltacount > 5) {
			firstflag++;
			deltacount = Time.time;
			for (int j = 0; j < 15; j++) {
				// The chunk built on the previous tick becomes the path flown on this tick.
				movepath [j] = nextmovepath [j];
			}
			// On the first tick (firstflag 2) nextmovepath is still empty. The flight starts on
			// the next tick, once a chunk exists.
			if (firstflag >= 3) {
				iTween.MoveTo (planebase, iTween.Hash ("path", movepath, "time", 5, "easetype", iTween.EaseType.linear, "lookahead", .0001, "orientToPath", true, "lookTime", .01, "islocal", true, "movetopath", true));
				for (int j = 0; j < 15; j++) {
					// a still holds 15 from the last build loop, so this removes gblock(c-45)
					// through gblock(c-31). That is the chunk two behind the one now flown. With c
					// = 60 it removes gblock15 to gblock29. On early ticks the names are negative
					// and no block has them.
					Destroy (GameObject.Find ("gblock" + (a + c + j - 60)));	
				}
			}
			for (a =0; a < 15; a++) {
				if (a % 5 == 0) {
					// c only changes between chunks, and c is a multiple of 15. So the
					// block03/block01 switch and the fifth-block pattern match those in mainfunc.
					if (c < 200) {
						gblock = Instantiate (block03, new Vector3 (gbase.transform.position.x + 1 * Mathf.Sin ((c + a) / 3f) * 50, gbase.transform.position.y + 1 * Mathf.Sin ((c + a) / 3f) * 3, gbase.transform.position.z + 50 * (c + a)), gbase.transform.rotation) as GameObject;
					} else {
						gblock = Instantiate (block01, new Vector3 (gbase.transform.position.x + 1 * Mathf.Sin ((c + a) / 3f) * 50, gbase.transform.position.y + 1 * Mathf.Sin ((c + a) / 3f) * 3, gbase.transform.position.z + 50 * (c + a)), gbase.transform.rotation) as GameObject;
					}
				} else {
					gblock = Instantiate (block02, new Vector3 (gbase.transform.position.x + 1 * Mathf.Sin ((c + a) / 3f) * 50, gbase.transform.position.y + 1 * Mathf.Sin ((c + a) / 3f) * 3, gbase.transform.position.z + 50 * (c + a)), gbase.transform.rotation) as GameObject;
				}
				gblock.transform.parent = gbase.transform;
				gblock.name = "gblock" + (a+c);
				if (a > 0) {
					// Only blocks inside a chunk face their predecessor. The first block of each
					// chunk keeps gbase's rotation.
					gblock.transform.LookAt (GameObject.Find ("gblock" + (a+c - 1)).transform);
				}
				nextmovepath [a] = gblock.transform;
				
			
				
			}
			// a ends at 15, so c moves to the start of the next chunk.
			c += a;
			Debug.Log("spcount:"+spcount);
			float xl=0;
			// Sums bin 0 of every spectrum frame stored since the last tick. With a 0.02 s fixed
			// step, that is about 250 frames per 5 seconds, within the 1000 slots.
			for(int x=0;x<spcount;x++)
			{
				xl+=spsamples2[x][0];
			}
			Debug.Log("xl:"+xl);
			
			// spcount restarts each tick, so only the frames since the last tick are stored.
			spcount=0;
		}
		float[] zz=audio.GetSpectrumData (64, 0, FFTWindow.BlackmanHarris);
		if(zz.Length>0&&zz!=null)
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
		spblock = Instantiate (spblock01, new Vector3 (gbase.transform.position.x, gbase.transform.position.y, gbase.transform.position.z + 1 * b), gbase.transform.rotation) as GameObject;
		spblock.transform.parent = gbase.transform;
		spblock.transform.localScale = new Vector3 (1, averageval, 1);
		spblock.name = "spblock" + b;
		
		float val1 = 0.0f;
		for (int i = 13; i < 25; i++) {
			val1 += Mathf.Log (spsamples [i]);
		}
		float averageval1 = val1 / 12;
		if (averageval1 == float.NegativeInfinity) {
			averageval1 = 1;	
		}
		spblock = Instantiate (spblock01, new Vector3 (gbase.transform.position.x + 2, gbase.transform.position.y, gbase.transform.position.z + 1 * b), gbase.transform.rotation) as GameObject;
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
		
		spblock = Instantiate (spblock01, new Vector3 (gbase.transform.position.x + 4, gbase.transform.position.y, gbase.transform.position.z + 1 * b), gbase.transform.rotation) as GameObject;
		spblock.transform.parent = gbase.transform;
		spblock.transform.localScale = new Vector3 (1, averageval2, 1);
		spblock.name = "spblock" + b;
		
		float val3 = 0.0f;
		for (int i = 37; i < 49; i++) {
			val3 += Mathf.Log (spsamples [i]);
		}
		float averageval3 = val3 / 12;
		if (averageval3 == float.NegativeInfinity) {
			averageval3 = 1;	
		}
		spblock = Instantiate (spblock01, new Vector3 (gbase.transform.position.x + 6, gbase.transform.position.y, gbase.transform.position.z + 1 * b), gbase.transform.rotation) as GameObject;
		spblock.transform.parent = gbase.transform;
		spblock.transform.localScale = new Vector3 (1, averageval3, 1);
		spblock.name = "spblock" + b;
		
		float val4 = 0.0f;
		for (int i = 49; i < 61; i++) {
			val4 += Mathf.Log (spsamples [i]);
		}
		float averageval4 = val4 / 12;
		if (averageval4 == float.NegativeInfinity) {
			averageval4 = 1;	
		}
		spblock = Instantiate (spblock01, new Vector3 (gbase.transform.position.x + 8, gbase.transform.position.y, gbase.transform.position.z + 1 * b), gbase.transform.rotation) as GameObject;
		spblock.transform.parent = gbase.transform;
		spblock.transform.localScale = new Vector3 (1, averageval4, 1);
		spblock.name = "spblock" + b;
		Debug.Log ("s:" + averageval + ":" + averageval1 + ":" + averageval2 + ":" + averageval3 + ":" + averageval4);
		b++;
	}
}
