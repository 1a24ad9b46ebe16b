/*
 * Runs both track scripts on an empty scene with gbase and planebase. It checks the blocks they
 * place under gbase as gblock0, gblock1 and so on, and where planebase flies. mainfunc places all
 * 400 blocks on the first frame. mainfunc2 streams blocks in and removes passed ones, and the test
 * parses the "xl:" lines it logs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackTests : Scene
{
	private readonly GameObject gbase;
	private readonly GameObject planebase;

	public TrackTests()
	{
		gbase = new GameObject("gbase");
		planebase = new GameObject("planebase");
	}

	/// <summary>
	/// Wires the track script as the scene does; each block prefab's y scale tells it apart.
	/// </summary>
	private void Wire(dynamic main, AudioSource music = null)
	{
		main.gbase = gbase;
		main.planebase = planebase;
		main.audio = music;
		main.block01 = Prefab("block01", 1);
		main.block02 = Prefab("block02", 2);
		main.block03 = Prefab("block03", 3);
	}

	/// <summary>
	/// Prefabs stay outside gbase, so childCount counts only placed blocks; Instantiate copies
	/// localScale, so a block's y scale shows which prefab it came from.
	/// </summary>
	private static GameObject Prefab(string name, float scale)
	{
		GameObject prefab = new GameObject(name);
		prefab.transform.localScale = new Vector3(1, scale, 1);
		return prefab;
	}

	private static Transform Block(int i)
	{
		// Called only on blocks known to be present, since Find gives null once a block is
		// destroyed.
		return GameObject.Find("gblock" + i).transform;
	}

	[Fact]
	public void mainfuncBuildsTheWholeTrackAndFliesItIn60Seconds()
	{
		Wire(new GameObject("main").AddComponent<mainfunc>());
		Host.Run(0.02f);

		Assert.Equal(400, gbase.transform.childCount);
		Assert.NotNull(GameObject.Find("gblock399"));
		// Block 5 sits at z = 5 × 50 = 250, with x and y following sin(5/3).
		Near(new Vector3(50 * MathF.Sin(5 / 3f), 3 * MathF.Sin(5 / 3f), 250), Block(5).position);
		Assert.Equal(3, Block(195).localScale.y);
		Assert.Equal(2, Block(199).localScale.y);
		Assert.Equal(1, Block(200).localScale.y);
		// Block 5's forward points back toward block 4.
		Near((Block(4).position - Block(5).position).normalized, Block(5).forward);

		Host.Run(30);
		Assert.InRange(planebase.transform.position.z, 9000, 11000);
		Host.Run(30.1f);
		// At 0.02 + 30 + 30.1 = 60.12 s the plane has reached block 399.
		Near(Block(399).position, planebase.transform.position, 0.1f);
	}

	[Fact]
	public void mainfunc2StreamsTheTrackAndSumsTheMusicSpectrum()
	{
		AudioSource music = new GameObject("music").AddComponent<AudioSource>();
		// 25 s at 8000 Hz is 200,000 samples.
		music.clip = new AudioClip(Enumerable.Range(0, 8000 * 25).Select(i => MathF.Sin(i * 0.3f)).ToArray(), 8000);
		Wire(new GameObject("main").AddComponent<mainfunc2>(), music);
		StringWriter log = new StringWriter();
		Console.SetOut(log);

		Host.Run(0.02f);
		Assert.Equal(30, gbase.transform.childCount);
		Host.Run(5.08f);
		Assert.InRange(planebase.transform.position.z, -780, -740);
		Assert.NotNull(GameObject.Find("gblock14"));
		Assert.Null(GameObject.Find("gblock15"));
		Host.Run(2);
		// Playing starts at Host time 7.1 s; until then GetSpectrumData returns zeros, so the
		// first xl is 0.
		music.Play();
		Host.Run(2.9f);
		// At 10.0 s the plane is at (0, 0, -50).
		Near(new Vector3(0, 0, -50), planebase.transform.position);
		Host.Run(5.04f);
		Near(Block(14).position, planebase.transform.position, 0.1f);
		Host.Run(5.06f);
		Assert.Null(GameObject.Find("gblock0"));
		Assert.Null(GameObject.Find("gblock14"));
		Assert.NotNull(GameObject.Find("gblock15"));
		Assert.NotNull(GameObject.Find("gblock59"));
		// At 20.1 s blocks 0 to 14 are gone, and blocks up to gblock59 exist.
		Assert.Equal(30 + 45, gbase.transform.childCount);

		float[] xl = log.ToString().Split('\n').Where(l => l.StartsWith("xl:")).Select(l => float.Parse(l.Substring(3))).ToArray();
		Assert.Equal(4, xl.Length);
		Assert.Equal(0, xl[0]);
		Assert.All(xl.Skip(1), sum => Assert.True(sum > 0));
	}
}
