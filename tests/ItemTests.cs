/*
 * Builds the objects that the items use, named GameControl, GameSE1 and GameSE2, plus two
 * colliders, wing4 and rock. Each test makes an item and runs one frame so its Start has run. It
 * then sends OnTriggerEnter as physics would, and reads the static score and chain, the remaining
 * time and the sound sources.
 */
using UnityEngine;
using Xunit;

public class ItemTests : Scene
{
	private readonly gamecontrol control;
	private readonly AudioSource se1;
	private readonly AudioSource se2;
	private readonly Collider wing;
	private readonly Collider rock;

	public ItemTests()
	{
		control = new GameObject("GameControl").AddComponent<gamecontrol>();
		se1 = new GameObject("GameSE1").AddComponent<AudioSource>();
		se2 = new GameObject("GameSE2").AddComponent<AudioSource>();
		wing = new GameObject("wing4").AddComponent<Collider>();
		rock = new GameObject("rock").AddComponent<Collider>();
	}

	/// <summary>
	/// The item is named "item" plus its type, and the single 0.02 s frame calls Start on every
	/// behaviour of the scene.
	/// </summary>
	private static pointfunc Item(int itemtype, int gpoint, int rtime)
	{
		pointfunc item = new GameObject("item" + itemtype).AddComponent<pointfunc>();
		item.myobj = item.gameObject;
		item.itemtype = itemtype;
		item.gpoint = gpoint;
		item.rtime = rtime;
		Host.Run(0.02f);
		return item;
	}

	private static void Touch(Component item, Collider other)
	{
		item.gameObject.SendMessage("OnTriggerEnter", other);
	}

	[Fact]
	public void pointfuncScoresWithTheChainBonusAndPlaysGameSE1()
	{
		gamecontrol.chaincount = 2;
		gamecontrol.v_se = 0.5f;
		Touch(Item(1, 100, 0), wing);

		// 100 points at chain 2 give 300, and the chain rises to 3.
		Assert.Equal(300, gamecontrol.score);
		Assert.Equal(3, gamecontrol.chaincount);
		Assert.Equal(1.3f, se1.pitch);
		Assert.Equal(0.5f, se1.volume);
		Assert.True(se1.isPlaying);
		Assert.Null(GameObject.Find("item1"));
	}

	[Fact]
	public void pointfuncTypesSetPitchTimeAndChain()
	{
		Touch(Item(2, 100, 0), wing);
		Assert.Equal(1.5f, se1.pitch);

		pointfunc bad = Item(3, -500, -5);
		// A rock touch leaves the chain at 1; the wing touch then leaves score 0 and chain 0, and
		// takes 5 s off.
		Touch(bad, rock);
		Assert.Equal(1, gamecontrol.chaincount);
		Touch(bad, wing);
		Assert.Equal(0, gamecontrol.score);
		Assert.Equal(0, gamecontrol.chaincount);
		Assert.Equal(-5, control.remaintime);

		Touch(Item(4, 100, 10), wing);
		Assert.Equal(5, control.remaintime);

		pointfunc good = Item(1, 100, 0);
		// A rock touch on type 1 leaves item1 in the scene, with chain 0.
		Touch(good, rock);
		Assert.Equal(0, gamecontrol.chaincount);
		Assert.NotNull(GameObject.Find("item1"));
	}

	[Fact]
	public void pointfunc2AddsPointsAndTimeOnAnyContact()
	{
		pointfunc2 item = new GameObject("timeitem").AddComponent<pointfunc2>();
		item.myobj = item.gameObject;
		Host.Run(0.02f);
		// pointfunc2 is taken even by rock, giving 100 points, remaintime 15 and GameSE2 pitch
		// 2.05.
		Touch(item, rock);

		Assert.Equal(100, gamecontrol.score);
		Assert.Equal(15, control.remaintime);
		Assert.Equal(2.05f, se2.pitch);
		Assert.True(se2.isPlaying);
		Assert.Null(GameObject.Find("timeitem"));
	}
}
