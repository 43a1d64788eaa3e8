/*
 * Tests the rider's animation one frame at a time. lean and moveAlong step toward the inputs at
 * fixed rates per second. Foot layers and IK weights switch with speed, tilt and reversing. IK
 * goals copy their targets' positions, and stunt names map to triggers. Expected values are a rate
 * times the 1/60 s step that Scene.Frame sets.
 */
using UnityEngine;
using Xunit;

public class RiderTests
{
	/// <summary>
	/// Equals the deltaTime that Scene.Frame sets, so rate times Frame is one frame's change.
	/// </summary>
	private const float Frame = 1f / 60f;

	[Fact]
	public void LeanFollowsSteeringAndMassShiftAndReturnsToUpright()
	{
		Scene scene = new Scene();
		scene.hub.Horizontal = -0.5f;
		scene.Frame();
		// Lean moves toward the steering at 8 per second: one frame gives -0.1333.
		Assert.Equal(-8f * Frame, scene.animator.GetFloat("lean"), 4);
		scene.Run(10);
		// Eleven frames at 8 per second would cover 1.47, so the value stops at -0.5 instead of
		// passing it.
		Assert.Equal(-0.5f, scene.animator.GetFloat("lean"), 4);

		scene.hub.Horizontal = 0f;
		scene.Frame();
		// With no steering, lean returns toward upright at 6 per second.
		Assert.Equal(-0.5f + 6f * Frame, scene.animator.GetFloat("lean"), 4);

		scene.hub.HorizontalMassShift = 1f;
		scene.Frame();
		// A mass shift of 1 doubles the return step to 12 per second.
		Assert.Equal(-0.5f + 12f * Frame, scene.animator.GetFloat("lean"), 4);
	}

	[Fact]
	public void PedallingFollowsVerticalAndReturnsToRest()
	{
		Scene scene = new Scene();
		scene.hub.Vertical = 0.5f;
		scene.Frame();
		// moveAlong rises at 3 per second. Twenty-one frames would cover 1.05, so it stops at the
		// 0.5 target.
		Assert.Equal(3f * Frame, scene.animator.GetFloat("moveAlong"), 4);
		scene.Run(20);
		Assert.Equal(0.5f, scene.animator.GetFloat("moveAlong"), 4);

		scene.hub.Vertical = 0f;
		scene.Frame();
		// With no input, moveAlong falls at 2 per second, and a vertical mass shift of -1 makes
		// that 5 per second.
		Assert.Equal(0.5f - 2f * Frame, scene.animator.GetFloat("moveAlong"), 4);

		scene.hub.VerticalMassShift = -1f;
		scene.Frame();
		Assert.Equal(0.5f - 5f * Frame, scene.animator.GetFloat("moveAlong"), 4);
	}

	[Fact]
	public void FootGoesDownWhenSlowAndUprightAndUpAbove5Kmh()
	{
		Scene scene = new Scene();
		// Standing still with a 20° tilt, layer 3 stays at 0 and the right foot's IK weight is 1.
		scene.bike.transform.localEulerAngles = new Vector3(0f, 0f, 20f);
		scene.Frame();
		Assert.Equal(0f, scene.animator.GetLayerWeight(3));
		Assert.Equal(1f, scene.animator.GetIKPositionWeight(AvatarIKGoal.RightFoot));

		// 350° is 10° to the other side. At 2.5 km/h, layer 3 takes weight 0.5 and the right
		// foot's IK is off.
		scene.bike.transform.localEulerAngles = new Vector3(0f, 0f, 350f);
		scene.SetSpeed(2.5f);
		scene.Frame();
		Assert.Equal(0.5f, scene.animator.GetLayerWeight(3), 4);
		Assert.Equal(0f, scene.animator.GetIKPositionWeight(AvatarIKGoal.RightFoot));

		// One reversing frame, then forward at 10 km/h: both layers drop to 0, speed returns to 1
		// and both feet's IK weights are 1, so nothing from reversing lingers.
		scene.hub.Vertical = -1f;
		scene.Frame();
		scene.hub.Vertical = 0f;
		scene.SetSpeed(10f);
		scene.Frame();
		Assert.Equal(0f, scene.animator.GetLayerWeight(3));
		Assert.Equal(0f, scene.animator.GetLayerWeight(2));
		Assert.Equal(1f, scene.animator.speed);
		Assert.Equal(1f, scene.animator.GetIKPositionWeight(AvatarIKGoal.RightFoot));
		Assert.Equal(1f, scene.animator.GetIKPositionWeight(AvatarIKGoal.LeftFoot));
	}

	[Fact]
	public void ReversingSlowlyTurnsOnTheReverseLayer()
	{
		Scene scene = new Scene();
		scene.hub.Vertical = -1f;
		// Holding back at 4.5 km/h gives the reverse layer full weight and reverseSpeed 1.5, to
		// three places, with the left foot's IK off.
		scene.SetSpeed(4.5f);
		scene.Frame();
		Assert.Equal(1f, scene.animator.GetLayerWeight(2));
		Assert.Equal(0f, scene.animator.GetLayerWeight(3));
		Assert.Equal(1.5f, scene.animator.GetFloat("reverseSpeed"), 3);
		Assert.Equal(1f, scene.animator.speed);
		Assert.Equal(0f, scene.animator.GetIKPositionWeight(AvatarIKGoal.LeftFoot));
	}

	[Fact]
	public void IkGoalsFollowTheirTargetsAndMissingOnesAreSkipped()
	{
		Scene scene = new Scene();
		// A null target is skipped, so the left hand's weight keeps the default 0, while the set
		// targets are copied with weight 1.
		scene.blm.IK_leftHandTarget = null;
		scene.blm.IK_rightHandTarget.position = new Vector3(0.3f, 1f, 0.5f);
		scene.blm.IK_leftLegTarget.position = new Vector3(-0.2f, 0.3f, 0f);
		scene.SetSpeed(10f);
		scene.Frame();
		Assert.Equal(new Vector3(0.3f, 1f, 0.5f), scene.animator.GetIKPosition(AvatarIKGoal.RightHand));
		Assert.Equal(1f, scene.animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
		Assert.Equal(new Vector3(-0.2f, 0.3f, 0f), scene.animator.GetIKPosition(AvatarIKGoal.LeftFoot));
		Assert.Equal(1f, scene.animator.GetIKPositionWeight(AvatarIKGoal.LeftFoot));
		Assert.Equal(0f, scene.animator.GetIKPositionWeight(AvatarIKGoal.LeftHand));
	}

	/// <summary>
	/// bannyhope fires bunnyHop, bunnyHop itself fires nothing, and the other names fire their own
	/// trigger. The loop checks that no other trigger is set.
	/// </summary>
	[Theory]
	[InlineData("bannyhope", "bunnyHop")]
	[InlineData("manual", "manual")]
	[InlineData("backflip360", "backflip360")]
	[InlineData("rightflip180", "rightflip180")]
	[InlineData("bunnyHop", null)]
	public void StuntsFireTheirTriggers(string stunt, string trigger)
	{
		Scene scene = new Scene();
		scene.blm.PlayA(stunt);
		foreach (string name in Scene.Triggers)
		{
			Assert.Equal(name == trigger, scene.animator.GetBool(name));
		}
	}
}
