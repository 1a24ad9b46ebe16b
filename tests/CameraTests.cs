/*
 * Checks the camera scripts and FollowerObject by running frames against one object named "target"
 * and reading transforms. Each test starts on the empty scene that Scene's constructor makes, sets
 * mouse axes with Input.SetAxis, advances Host.Run and compares vectors with Near's 0.01
 * tolerance. The expected numbers show that turns lag one frame behind the axis. Two tests change
 * Host.frameTime to show that a turn follows the axis units and not the frame's length; the next
 * Scene constructor resets frameTime.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CameraTests : Scene
{
	private readonly GameObject target;

	public CameraTests()
	{
		target = new GameObject("target");
	}

	/// <summary>
	/// Unit vector for a yaw in degrees from +z toward +x and a pitch toward +y: Direction(90, 0)
	/// is (1, 0, 0) and Direction(0, 90) is (0, 1, 0).
	/// </summary>
	private static Vector3 Direction(float yaw, float pitch)
	{
		float r = MathF.PI / 180;
		return new Vector3(MathF.Sin(yaw * r) * MathF.Cos(pitch * r), MathF.Sin(pitch * r), MathF.Cos(yaw * r) * MathF.Cos(pitch * r));
	}

	[Fact]
	public void FPSCameraTurnsTheTargetAndPitchesTheView()
	{
		GameObject camera = new GameObject("camera");
		camera.AddComponent<FPSCamera>();
		camera.GetComponent<DynamicCamera>().primaryTarget = target.transform;
		target.transform.position = new Vector3(1, 2, 3);
		Input.SetAxis("Mouse X", 1);
		// Two frames at Mouse X 1 turn the target once by 1.8°, because the first frame adds
		// nothing.
		Host.Run(0.04f);
		Near(Direction(1.8f, 0), target.transform.forward);

		Input.SetAxis("Mouse Y", 1);
		Host.Run(2);
		// 102 frames at Mouse X 1 give 101 turns of 1.8°, which is 181.8°.
		Near(Direction(181.8f, 0), target.transform.forward);
		// Mouse Y pitches only the camera's view: the target stays upright, and the camera sits on
		// the target's position.
		Near(new Vector3(0, 1, 0), target.transform.up);
		Near(target.transform.position, camera.transform.position);
		Near(Direction(181.8f, 60), camera.transform.forward);

		// At 25 frames a second each frame's delta is twice as big and turns as far: 20 units, and
		// the last 50 fps frame's one.
		Host.frameTime = 0.04f;
		Input.SetAxis("Mouse X", 2);
		Host.Run(0.4f);
		Input.SetAxis("Mouse X", 0);
		Host.Run(0.08f);
		// 181.8 + 1.8 for the lagged 50 fps frame + 10 frames × 3.6 at 25 fps = 219.6.
		Near(Direction(183.6f + 36, 0), target.transform.forward);
	}

	[Fact]
	public void MouseAimMovesTheCameraAroundItsTarget()
	{
		GameObject camera = new GameObject("camera");
		MouseAim aim = camera.AddComponent<MouseAim>();
		DynamicCamera dynamicCamera = camera.GetComponent<DynamicCamera>();
		dynamicCamera.primaryTarget = target.transform;
		dynamicCamera.cameraMode = DynamicCamera.CameraMode.ManualAbsolute;
		Input.SetAxis("Mouse X", 1);
		Input.SetAxis("Mouse Y", 1);
		// 51 frames give 50 turns of 0.9° on each axis, which is 45° both ways; the target stays
		// at the origin.
		Host.Run(1.02f);
		Vector3 angle = new Vector3(MathF.Cos(MathF.PI / 4), MathF.Sin(MathF.PI / 4), MathF.Sin(MathF.PI / 4)).normalized;
		Near(angle * -dynamicCamera.idealDistance, camera.transform.position);
		Near(angle, camera.transform.forward);

		Host.Run(1);
		// The test expects yAngle to stop at maxYAngle and go no further.
		Assert.Equal(aim.maxYAngle, aim.yAngle);

		// At 100 frames a second each frame's delta is half as big and none is lost: 50 units, and
		// the last 50 fps frame's one.
		float xAngle = aim.xAngle;
		Host.frameTime = 0.01f;
		Input.SetAxis("Mouse X", 0.5f);
		Host.Run(1);
		Input.SetAxis("Mouse X", 0);
		Host.Run(0.02f);
		// 1 lagged unit + 99 × 0.5 + the last 0.5 = 51 units, and 51 × 0.9° = 45.9°.
		Assert.Equal(xAngle + 45.9f, aim.xAngle, 0.01f);
	}

	[Fact]
	public void DynamicCameraFollowsTheTargetForwardWithinItsDistances()
	{
		DynamicCamera dynamicCamera = new GameObject("camera").AddComponent<DynamicCamera>();
		dynamicCamera.primaryTarget = target.transform;
		target.transform.rotation = Quaternion.AngleAxis(90, new Vector3(0, 1, 0));
		dynamicCamera.idealDistance = 50;
		Host.Run(0.02f);
		// idealDistance 50 clamps to maximumDistance 10, and the target's forward after 90° about
		// y is (1, 0, 0), so the camera stands at (-10, 0, 0).
		Near(new Vector3(-dynamicCamera.maximumDistance, 0, 0), dynamicCamera.transform.position);
	}

	[Fact]
	public void FollowerObjectKeepsBehindItsTargetOnZ()
	{
		target.transform.position = new Vector3(5, 6, 100);
		FollowerObject follower = new GameObject("follower").AddComponent<FollowerObject>();
		follower.followTarget = target.transform;
		FollowerObject lost = new GameObject("lost").AddComponent<FollowerObject>();
		lost.transform.position = new Vector3(1, 1, 1);
		StringWriter log = new StringWriter();
		// Debug.Log writes to the console, so this writer catches the warning.
		Console.SetOut(log);
		Host.Run(0.02f);

		// Only z follows the target: x and y stay at 0.
		Near(new Vector3(0, 0, 100 - follower.idealDistance), follower.transform.position);
		Assert.Contains("Warning: Can not follow a null target", log.ToString());
		Near(new Vector3(1, 1, 1), lost.transform.position);
	}

	[Fact]
	public void testcameraTurnsSevenPercentOfTheRemainingAngleEachFrame()
	{
		target.transform.position = new Vector3(10, 0, 0);
		testcamera watcher = new GameObject("watcher").AddComponent<testcamera>();
		watcher.target = target;
		Host.Run(0.02f);
		// The target lies 90° to the side; the first frame turns 7% of that, 6.3°, and the next
		// turns 7% of the remaining 83.7°, about 5.86°.
		Near(Direction(6.3f, 0), watcher.transform.forward);
		Host.Run(0.02f);
		Near(Direction(6.3f + 0.07f * (90 - 6.3f), 0), watcher.transform.forward);
	}
}
