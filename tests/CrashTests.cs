/*
 * Tests the crash path. A contact through Scene.Touch marks the bike and the hub crashed at once,
 * and the next frame swaps the rider for the ragdoll, which takes the rider's pose. Scene.Restart
 * undoes the swap and arms the sensors again. Each test builds its own Scene.
 */
using UnityEngine;
using Xunit;

// The stand-in holds one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CrashTests
{
	[Fact]
	public void GroundHitCrashesAndLaunchesRagdollInRidersPose()
	{
		Scene scene = new Scene();
		string[] bones = { "ROOT/Hips", "ROOT/Hips/Spine/Spine1", "ROOT/Hips/Spine/Spine1/Neck/Head" };
		for (int i = 0; i < bones.Length; i++)
		{
			// The three bones get 10°, 20° and 30° of pitch, so each copied rotation can be told
			// apart.
			scene.rider.transform.Find(bones[i]).localRotation = Quaternion.Euler(10f * (i + 1), 0f, 0f);
		}
		scene.rider.transform.position = new Vector3(1f, 2f, 3f);
		// The 15° roll checks that the whole body's rotation is copied, not just its bones'.
		scene.rider.transform.localEulerAngles = new Vector3(0f, 0f, 15f);

		scene.Touch("hit", "Ground");
		Assert.True(scene.bc.crashed);
		Assert.True(scene.hub.crashed);

		// The crash flags were set by Touch alone; the ragdoll swap waits for this frame.
		scene.Frame();
		Assert.True(scene.blm.ragDoll.activeSelf);
		Assert.False(scene.rider.activeSelf);
		Assert.Equal(new Vector3(1f, 2f, 3f), scene.blm.ragDoll.transform.position);
		Assert.Equal(scene.rider.transform.rotation, scene.blm.ragDoll.transform.rotation);
		for (int i = 0; i < bones.Length; i++)
		{
			Assert.Equal(Quaternion.Euler(10f * (i + 1), 0f, 0f), scene.blm.ragDoll.transform.Find(bones[i]).localRotation);
		}
	}

	/// <summary>
	/// The crash sensor's trigger crashes on Obstacle and its solid contact on Ground, and the
	/// obstacle sensor's trigger crashes on Obstacle. The other pairs, and Player, leave both flags
	/// false.
	/// </summary>
	[Theory]
	[InlineData("hit", "Obstacle", true)]
	[InlineData("bump", "Ground", true)]
	[InlineData("bump", "Obstacle", false)]
	[InlineData("hit", "Player", false)]
	[InlineData("front", "Obstacle", true)]
	[InlineData("front", "Ground", false)]
	public void SensorsCrashOnlyOnTheirTags(string how, string tag, bool crashes)
	{
		Scene scene = new Scene();
		scene.Touch(how, tag);
		Assert.Equal(crashes, scene.bc.crashed);
		Assert.Equal(crashes, scene.hub.crashed);
	}

	[Fact]
	public void RestartBringsTheRiderBackAndTheBikeCrashesAgain()
	{
		Scene scene = new Scene();
		scene.hub.Horizontal = 1f;
		scene.SetSpeed(18f);
		// Steering, speed and a 40° tilt are set before the crash, so Restart must undo all of
		// them.
		scene.bike.transform.localEulerAngles = new Vector3(0f, 0f, 40f);
		scene.Frame();
		scene.Touch("hit", "Ground");
		scene.Touch("front", "Obstacle");
		scene.Frame();

		scene.Restart();
		Assert.False(scene.bc.crashed || scene.hub.crashed || scene.hub.restartBike);
		Assert.False(scene.blm.ragDoll.activeSelf);
		Assert.True(scene.rider.activeSelf);
		Assert.True(scene.rider.transform.Find("ROOT/Hips").gameObject.activeSelf);
		Assert.Equal(Vector3.zero, scene.bike.GetComponent<Rigidbody>().velocity);
		// The 40° tilt is back to 0 to three places.
		Assert.Equal(0f, scene.bike.transform.localEulerAngles.z, 3);
		scene.hub.Horizontal = -1f;
		scene.Frame();
		// Steering still acts on lean after the restart.
		Assert.True(scene.animator.GetFloat("lean") < 1f);

		// A second crash shows that the sensors are armed again after the restart.
		scene.Touch("front", "Obstacle");
		Assert.True(scene.bc.crashed && scene.hub.crashed);
		scene.Frame();
		Assert.True(scene.blm.ragDoll.activeSelf);
		Assert.False(scene.rider.activeSelf);
	}

	[Theory]
	[InlineData("rigid_bike", true)]
	[InlineData("bmx", false)]
	public void RagdollMarksOnlyRigidBikeCrashedAndLowersItsCentreOfMass(string bikeName, bool marked)
	{
		Scene scene = new Scene();
		scene.bike.name = bikeName;
		// The ragdoll is made directly, with no crash first, so only its own effects are seen.
		scene.blm.createRagDoll();
		Assert.Equal(marked, scene.bc.crashed);
		// Only a bike named rigid_bike is marked crashed and has its centre of mass lowered by
		// 0.2; any other name leaves the centre at zero.
		Assert.Equal(marked ? new Vector3(0f, -0.2f, 0f) : Vector3.zero, scene.bike.GetComponent<Rigidbody>().centerOfMass);
	}
}
