// The start: builds in code what the game's Unity scene holds, with blank placeholder art, and runs
// the frame loop. No argument: the streamed track (mainfunc2) for 25 s; "mainfunc": the whole track
// for its 60 s.
using System;
using UnityEngine;

// Any first argument other than exactly "mainfunc", "mainfunc2" included, runs the streamed track.
bool wholeTrack = args.Length > 0 && args[0] == "mainfunc";
float seconds = wholeTrack ? 60 : 25;

// The items report to the object named GameControl; ItemTests builds GameControl, GameSE1 and
// GameSE2 under the same names. remaintime counts from 60.
gamecontrol control = new GameObject("GameControl").AddComponent<gamecontrol>();
control.remaintime = 60;
AudioSource se1 = new GameObject("GameSE1").AddComponent<AudioSource>();
AudioSource se2 = new GameObject("GameSE2").AddComponent<AudioSource>();

GameObject gbase = new GameObject("gbase");
GameObject planebase = new GameObject("planebase");
GameObject wing4 = new GameObject("wing4");
// Parented to planebase, wing4 moves with the plane; below, wing touches take the items, while the
// rock touch does not take item1.
wing4.transform.parent = planebase.transform;
Collider wing = wing4.AddComponent<Collider>();
Collider rock = new GameObject("rock").AddComponent<Collider>();

// The music: a 440 Hz tone.
float[] tone = new float[44100 * (int)(seconds + 1)];
// The extra second keeps spectrum windows read late in the run inside the clip: 25 s gives 44100 ×
// 26 = 1,146,600 samples.
for(int i = 0; i < tone.Length; i++)
	tone[i] = (float)Math.Sin(2 * Math.PI * 440 * i / 44100);
AudioSource music = new GameObject("music").AddComponent<AudioSource>();
music.clip = new AudioClip(tone, 44100);
// Playing before the first frame sets the play position to Host time 0, so spectrum reads follow
// the frame clock.
music.Play();

GameObject track = new GameObject("main");
// dynamic lets both track types take the same field names, and the assignments bind at run time.
dynamic main = wholeTrack ? track.AddComponent<mainfunc>() : track.AddComponent<mainfunc2>();
main.gbase = gbase;
main.block01 = new GameObject("block01");
main.block02 = new GameObject("block02");
main.block03 = new GameObject("block03");
main.planebase = planebase;
main.audio = music;

GameObject chaseCamera = new GameObject("chase camera");
MouseAim mouseAim = chaseCamera.AddComponent<MouseAim>();
// GetComponent finds DynamicCamera only if MouseAim's RequireComponent attributes make
// AddComponent add it; otherwise it returns null.
DynamicCamera chase = chaseCamera.GetComponent<DynamicCamera>();
chase.primaryTarget = planebase.transform;
// In ManualAbsolute mode DynamicCamera looks along its manual angle, not along planebase's
// forward. A zero angle normalizes to zero and leaves the camera on the target.
chase.cameraMode = DynamicCamera.CameraMode.ManualAbsolute;

GameObject player = new GameObject("player");
GameObject playerCamera = new GameObject("player camera");
playerCamera.AddComponent<FPSCamera>();
playerCamera.GetComponent<DynamicCamera>().primaryTarget = player.transform;

GameObject follower = new GameObject("follower");
follower.AddComponent<FollowerObject>().followTarget = planebase.transform;
GameObject watcher = new GameObject("watcher");
watcher.AddComponent<testcamera>().target = planebase;

for(int type = 1; type <= 4; type++)
{
	pointfunc item = new GameObject("item" + type).AddComponent<pointfunc>();
	item.myobj = item.gameObject;
	item.itemtype = type;
	item.gpoint = type == 3 ? -200 : 100;
	item.rtime = type == 3 ? -5 : 10;
}
pointfunc2 timeItem = new GameObject("timeitem").AddComponent<pointfunc2>();
timeItem.myobj = timeItem.gameObject;

Input.SetAxis("Mouse X", 0.1f);
Input.SetAxis("Mouse Y", 0.5f);

// Each pass runs 250 frames of 0.02 s: 5 passes for 25 s, 12 for 60 s.
for(int t = 5; t <= seconds; t += 5)
{
	Host.Run(5);
	Console.WriteLine("t " + t + "s: planebase " + planebase.transform.position + ", blocks alive " + gbase.transform.childCount
		+ ", chase camera " + chaseCamera.transform.position + " (yAngle " + mouseAim.yAngle + ")"
		+ ", player facing " + player.transform.forward + " view " + playerCamera.transform.forward
		+ ", follower " + follower.transform.position + ", watcher facing " + watcher.transform.forward);
	// The touches go out only once, after the first 5 s.
	if(t != 5)
		continue;
	// What physics would deliver: another collider touches item1, then wing4 takes each item.
	foreach((string name, Collider other) in new[] { ("item1", rock), ("item1", wing), ("item2", wing), ("item3", wing), ("item4", wing), ("timeitem", wing) })
	{
		// Rock touches item1 first and item1 stays, so this Find still finds it for the wing
		// touch.
		GameObject item = GameObject.Find(name);
		item.SendMessage("OnTriggerEnter", other);
		// score and chaincount are static and read on the class; the second Find shows whether
		// OnTriggerEnter destroyed the item.
		Console.WriteLine(other.gameObject.name + " touches " + name + ": score " + gamecontrol.score + ", chain " + gamecontrol.chaincount
			+ ", remaining time " + control.remaintime + ", SE1 pitch " + se1.pitch + ", SE2 pitch " + se2.pitch + ", " + name + (GameObject.Find(name) == null ? " taken" : " stays"));
	}
}
