/*
 * Checks GameUtils on its own, outside any scene: the MD5 of "hello" as lower-case hex, and
 * CopyTransformsRecurse copying world positions from one two-level tree to another whose child is
 * also named Arm, after which the target child's Rigidbody is asleep.
 */
using UnityEngine;
using Xunit;

public class GameUtilsTests
{
	[Fact]
	public void Md5AndPoseCopy()
	{
		Engine.Reset();
		Assert.Equal("5d41402abc4b2a76b9719d911017c592", GameUtils.GetMD5("hello"));

		Transform src = new GameObject("Pose").transform;
		Transform arm = new GameObject("Arm").transform;
		arm.parent = src;
		src.position = new Vector3(1, 2, 3);
		arm.position = new Vector3(4, 5, 6);
		Transform dst = new GameObject("Body").transform;
		Transform dstArm = new GameObject("Arm").transform;
		dstArm.parent = dst;
		Rigidbody body = dstArm.gameObject.AddComponent<Rigidbody>();

		GameUtils.CopyTransformsRecurse(src, dst, true);

		Assert.Equal(new Vector3(1, 2, 3), dst.position);
		Assert.Equal(new Vector3(4, 5, 6), dstArm.position);
		Assert.True(body.IsSleeping());
	}
}
