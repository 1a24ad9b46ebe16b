using UnityEngine;
using Xunit;

// The scene is one for the whole process, as in Unity: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene at time 0, with the score and chain at 0.
/// </summary>
public abstract class Scene
{
	protected Scene()
	{
		Host.Reset();
		gamecontrol.score = 0;
		gamecontrol.chaincount = 0;
		gamecontrol.v_se = 1;
	}

	protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + ", was " + actual);
	}
}
