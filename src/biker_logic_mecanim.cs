/*
 * Drives a bike rider's Animator from the bike's controls and physics state. Each Update eases the
 * "lean" and "moveAlong" parameters toward the steering and mass-shift axes of a controlHub. It
 * then picks a foot-down, reverse or normal riding layer setup from the bike's speed in km/h, and
 * swaps in a ragdoll once the bike reports a crash. OnAnimatorIK pins hands and feet to target
 * transforms with weights that Update changes, and aims the head at lookPoint. Start must run
 * first, because it looks up the hub and bike components that Update reads.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class biker_logic_mecanim : MonoBehaviour
{
	public Animator myAnimator;

	/// <summary>
	/// The hand and left-leg weights are ints, so they only take 0 or 1; the right-leg weight is a
	/// float so Update can ramp it back up gradually.
	/// </summary>
	private int IK_rightWeight = 1;

	private int IK_leftWeight = 1;

	private float IK_rightLegWeight = 1f;

	private int IK_leftLegWeight = 1;

	private float bikerLeanAngle;

	private float bikerMoveAlong;

	private float reverseSpeed;

	public Transform lookPoint;

	public Transform camPoint;

	public float distanceToPoi;

	public Transform IK_rightHandTarget;

	public Transform IK_leftHandTarget;

	public Transform IK_rightLegTarget;

	public Transform IK_leftLegTarget;

	public GameObject ragDoll;

	public bool ragdollLaunched;

	public Transform fakeCharPhysJoint;

	public GameObject bikeRideOn;

	/// <summary>
	/// The bicycle_code component on bikeRideOn; Update reads its crashed flag, and createRagDoll
	/// may set it.
	/// </summary>
	private bicycle_code bikeStatusCrashed;

	private GameObject ctrlHub;

	private controlHub outsideControls;

	public virtual void Start()
	{
		// A scene object named "gameScenario" carrying a controlHub must exist, or the next line
		// and every Update fail.
		ctrlHub = GameObject.Find("gameScenario");
		outsideControls = ctrlHub.GetComponent<controlHub>();
		lookPoint = camPoint;
		bikeStatusCrashed = bikeRideOn.GetComponent<bicycle_code>();
		myAnimator.SetLayerWeight(2, 0f);
	}

	/// <summary>
	/// Each limb goal is set only when its target is assigned; lookPoint has no such check and must
	/// be non-null, which Start ensures by copying camPoint into it.
	/// </summary>
	public virtual void OnAnimatorIK(int layerIndex)
	{
		if (IK_rightHandTarget != null)
		{
			myAnimator.SetIKPositionWeight(AvatarIKGoal.RightHand, IK_rightWeight);
			myAnimator.SetIKRotationWeight(AvatarIKGoal.RightHand, IK_rightWeight);
			myAnimator.SetIKPosition(AvatarIKGoal.RightHand, IK_rightHandTarget.position);
			myAnimator.SetIKRotation(AvatarIKGoal.RightHand, IK_rightHandTarget.rotation);
		}
		if (IK_leftHandTarget != null)
		{
			myAnimator.SetIKPositionWeight(AvatarIKGoal.LeftHand, IK_leftWeight);
			myAnimator.SetIKRotationWeight(AvatarIKGoal.LeftHand, IK_leftWeight);
			myAnimator.SetIKPosition(AvatarIKGoal.LeftHand, IK_leftHandTarget.position);
			myAnimator.SetIKRotation(AvatarIKGoal.LeftHand, IK_leftHandTarget.rotation);
		}
		if (IK_rightLegTarget != null)
		{
			myAnimator.SetIKPositionWeight(AvatarIKGoal.RightFoot, IK_rightLegWeight);
			myAnimator.SetIKRotationWeight(AvatarIKGoal.RightFoot, IK_rightLegWeight);
			myAnimator.SetIKPosition(AvatarIKGoal.RightFoot, IK_rightLegTarget.position);
			myAnimator.SetIKRotation(AvatarIKGoal.RightFoot, IK_rightLegTarget.rotation);
		}
		if (IK_leftLegTarget != null)
		{
			myAnimator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, IK_leftLegWeight);
			myAnimator.SetIKRotationWeight(AvatarIKGoal.LeftFoot, IK_leftLegWeight);
			myAnimator.SetIKPosition(AvatarIKGoal.LeftFoot, IK_leftLegTarget.position);
			myAnimator.SetIKRotation(AvatarIKGoal.LeftFoot, IK_leftLegTarget.rotation);
		}
		myAnimator.SetLookAtPosition(lookPoint.transform.position);
		myAnimator.SetLookAtWeight(0.35f);
	}

	public virtual void Update()
	{
		float footDownWeight = 0f;
		// Copies the joint's x and y local angles onto the rider while keeping its own z.
		if (fakeCharPhysJoint)
		{
			transform.localEulerAngles = new Vector3(fakeCharPhysJoint.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z);
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, fakeCharPhysJoint.localEulerAngles.y, transform.localEulerAngles.z);
		}
		// Moves lean toward a negative steering input at 8 units per second and stops at the
		// input. For example, with input -0.5, lean 0 and 0.02 s frames, lean goes -0.16, -0.32,
		// -0.48, then -0.64, which is clamped to -0.5. The same block keeps holding it there on
		// later frames.
		if (!(outsideControls.Horizontal >= 0) && !(bikerLeanAngle <= -1f))
		{
			bikerLeanAngle -= 8f * Time.deltaTime;
			if (!(bikerLeanAngle >= outsideControls.Horizontal))
			{
				bikerLeanAngle = outsideControls.Horizontal;
			}
			myAnimator.SetFloat("lean", bikerLeanAngle);
		}
		if (!(outsideControls.Horizontal <= 0) && !(bikerLeanAngle >= 1f))
		{
			bikerLeanAngle += 8f * Time.deltaTime;
			if (!(bikerLeanAngle <= outsideControls.Horizontal))
			{
				bikerLeanAngle = outsideControls.Horizontal;
			}
			myAnimator.SetFloat("lean", bikerLeanAngle);
		}
		if (!(outsideControls.Vertical <= 0) && !(bikerMoveAlong >= 1f))
		{
			bikerMoveAlong += 3f * Time.deltaTime;
			if (!(bikerMoveAlong <= outsideControls.Vertical))
			{
				bikerMoveAlong = outsideControls.Vertical;
			}
			myAnimator.SetFloat("moveAlong", bikerMoveAlong);
		}
		if (!(outsideControls.Vertical >= 0) && !(bikerMoveAlong <= -1f))
		{
			bikerMoveAlong -= 3f * Time.deltaTime;
			if (!(bikerMoveAlong >= outsideControls.Vertical))
			{
				bikerMoveAlong = outsideControls.Vertical;
			}
			myAnimator.SetFloat("moveAlong", bikerMoveAlong);
		}
		// Mass shift pushes the same lean value at 6 per second. It runs after steering in the
		// same frame, so when both are held, the mass-shift clamp has the last word.
		if (!(outsideControls.HorizontalMassShift >= 0) && !(bikerLeanAngle <= -1f))
		{
			bikerLeanAngle -= 6f * Time.deltaTime;
			if (!(bikerLeanAngle >= outsideControls.HorizontalMassShift))
			{
				bikerLeanAngle = outsideControls.HorizontalMassShift;
			}
			myAnimator.SetFloat("lean", bikerLeanAngle);
		}
		if (!(outsideControls.HorizontalMassShift <= 0) && !(bikerLeanAngle >= 1f))
		{
			bikerLeanAngle += 6f * Time.deltaTime;
			if (!(bikerLeanAngle <= outsideControls.HorizontalMassShift))
			{
				bikerLeanAngle = outsideControls.HorizontalMassShift;
			}
			myAnimator.SetFloat("lean", bikerLeanAngle);
		}
		if (!(outsideControls.VerticalMassShift <= 0) && !(bikerMoveAlong >= 1f))
		{
			bikerMoveAlong += 3f * Time.deltaTime;
			if (!(bikerMoveAlong <= outsideControls.VerticalMassShift))
			{
				bikerMoveAlong = outsideControls.VerticalMassShift;
			}
			myAnimator.SetFloat("moveAlong", bikerMoveAlong);
		}
		if (!(outsideControls.VerticalMassShift >= 0) && !(bikerMoveAlong <= -1f))
		{
			bikerMoveAlong -= 3f * Time.deltaTime;
			if (!(bikerMoveAlong >= outsideControls.VerticalMassShift))
			{
				bikerMoveAlong = outsideControls.VerticalMassShift;
			}
			myAnimator.SetFloat("moveAlong", bikerMoveAlong);
		}
		// Hiding the ragdoll and clearing the flag lets a later crash launch it again.
		if (outsideControls.restartBike)
		{
			ragDoll.SetActive(value: false);
			ragdollLaunched = false;
		}
		// Returns lean and moveAlong toward zero only while their axes are released.
		bikerComeback();
		if (bikeStatusCrashed.crashed && !ragdollLaunched)
		{
			createRagDoll();
			ragdollLaunched = true;
		}
		// The speed is m/s times 3.6, which gives km/h, rounded to one decimal by the ×10, Round,
		// ×0.1 steps. At 5 km/h or less with reverse off, the reverse parameter is cleared.
		if (!(Mathf.Round(bikeRideOn.GetComponent<Rigidbody>().velocity.magnitude * 3.6f * 10f) * 0.1f > 5f) && !bicycle_code.isReverseOn)
		{
			reverseSpeed = 0f;
			myAnimator.SetFloat("reverseSpeed", reverseSpeed);
			// Foot-down applies only when the bike is within 15° of level in z and 10° in x; the
			// ≥345 and ≥350 tests cover small negative angles that wrap near 360.
			if ((bikeRideOn.transform.localEulerAngles.z <= 15f || !(bikeRideOn.transform.localEulerAngles.z < 345f)) && (bikeRideOn.transform.localEulerAngles.x <= 10f || !(bikeRideOn.transform.localEulerAngles.x < 350f)))
			{
				// Gives a weight of 1 at standstill that falls to 0 at 5 km/h. For example, 1.25
				// m/s is 4.5 km/h, which gives (5 − 4.5) / 5 = 0.1.
				footDownWeight = (5f - Mathf.Round(bikeRideOn.GetComponent<Rigidbody>().velocity.magnitude * 3.6f * 10f) * 0.1f) / 5f;
				myAnimator.SetLayerWeight(3, footDownWeight);
				IK_rightLegWeight = 0f;
			}
		}
		else if (!(IK_rightLegWeight >= 1f))
		{
			// Above 5 km/h, or while reversing, the right-leg IK weight climbs by 0.01 per frame,
			// so it needs 100 frames to go from 0 to 1.
			IK_rightLegWeight += 0.01f;
		}
		if (!(Mathf.Round(bikeRideOn.GetComponent<Rigidbody>().velocity.magnitude * 3.6f * 10f) * 0.1f > 5f) && bicycle_code.isReverseOn)
		{
			// footDownWeight is always 0 here, because the foot-down branch requires reverse to be
			// off, so layer 3 is cleared while reversing.
			myAnimator.SetLayerWeight(3, footDownWeight);
			myAnimator.SetLayerWeight(2, 1f);
			IK_rightLegWeight = 0f;
			IK_leftLegWeight = 0;
			// The unclamped value goes to the animator parameter, and the value capped at 1
			// becomes the playback speed. A bikeSpeed of 6, for example, sends 2 to the parameter
			// but plays at speed 1.
			reverseSpeed = bicycle_code.bikeSpeed / 3;
			myAnimator.SetFloat("reverseSpeed", reverseSpeed);
			if (!(reverseSpeed < 1f))
			{
				reverseSpeed = 1f;
			}
			myAnimator.speed = reverseSpeed;
		}
		else if (!(Mathf.Round(bikeRideOn.GetComponent<Rigidbody>().velocity.magnitude * 3.6f * 10f) * 0.1f <= 5f))
		{
			// Above 5 km/h the rider returns to normal riding: reverse layer off, normal playback
			// speed and full leg IK.
			reverseSpeed = 0f;
			myAnimator.SetFloat("reverseSpeed", reverseSpeed);
			// footDownWeight is always 0 here, because the foot-down branch needs 5 km/h or less.
			myAnimator.SetLayerWeight(3, footDownWeight);
			myAnimator.SetLayerWeight(2, 0f);
			myAnimator.speed = 1f;
			IK_rightLegWeight = 1f;
			IK_leftLegWeight = 1;
		}
	}

	public virtual void bikerComeback()
	{
		// Lean returns at 6 per second and moveAlong at 2 per second. Both checks run in sequence,
		// so each frame a value steps toward zero and may be stepped back if it crossed.
		if (outsideControls.Horizontal == 0 && outsideControls.HorizontalMassShift == 0)
		{
			if (!(bikerLeanAngle <= 0f))
			{
				bikerLeanAngle -= 6f * Time.deltaTime;
				myAnimator.SetFloat("lean", bikerLeanAngle);
			}
			if (!(bikerLeanAngle >= 0f))
			{
				bikerLeanAngle += 6f * Time.deltaTime;
				myAnimator.SetFloat("lean", bikerLeanAngle);
			}
		}
		if (outsideControls.Vertical == 0 && outsideControls.VerticalMassShift == 0)
		{
			if (!(bikerMoveAlong <= 0f))
			{
				bikerMoveAlong -= 2f * Time.deltaTime;
				myAnimator.SetFloat("moveAlong", bikerMoveAlong);
			}
			if (!(bikerMoveAlong >= 0f))
			{
				bikerMoveAlong += 2f * Time.deltaTime;
				myAnimator.SetFloat("moveAlong", bikerMoveAlong);
			}
		}
	}

	public virtual void createRagDoll()
	{
		// Guards against a second launch from callers that don't check ragdollLaunched themselves.
		if (!ragdollLaunched)
		{
			Transform hips = transform.Find("ROOT/Hips");
			Transform spine = transform.Find("ROOT/Hips/Spine/Spine1");
			Transform head = transform.Find("ROOT/Hips/Spine/Spine1/Neck/Head");
			// The pose is read before deactivation so the ragdoll can start in the rider's current
			// hips, spine and head rotations.
			Quaternion hipsRotation = hips.localRotation;
			Quaternion spineRotation = spine.localRotation;
			Quaternion headRotation = head.localRotation;
			Vector3 position = transform.position;
			Quaternion rotation = transform.rotation;
			hips.gameObject.SetActive(value: false);
			ragDoll.SetActive(value: true);
			ragDoll.transform.position = position;
			ragDoll.transform.rotation = rotation;
			// Deactivating this object stops its Update and IK until something reactivates it.
			gameObject.SetActive(value: false);
			Transform ragDollHips = ragDoll.transform.Find("ROOT/Hips");
			Transform ragDollSpine = ragDoll.transform.Find("ROOT/Hips/Spine/Spine1");
			Transform ragDollHead = ragDoll.transform.Find("ROOT/Hips/Spine/Spine1/Neck/Head");
			ragDollHips.localRotation = hipsRotation;
			ragDollSpine.localRotation = spineRotation;
			ragDollHead.localRotation = headRotation;
			// The crash is marked here for a bike named "rigid_bike" that isn't already crashed,
			// and its centre of mass is set 0.2 units down.
			if (bikeRideOn.transform.name == "rigid_bike" && !bikeStatusCrashed.crashed)
			{
				bikeStatusCrashed.crashed = true;
				bikeStatusCrashed.GetComponent<Rigidbody>().centerOfMass = new Vector3(0f, -0.2f, 0f);
			}
		}
	}

	/// <summary>
	/// Compares the stunt object to each name and fires the matching trigger; "bannyhope" maps to
	/// "bunnyHop", and any other value does nothing.
	/// </summary>
	public virtual void PlayA(object stunt)
	{
		if (RuntimeServices.EqualityOperator(stunt, "bannyhope"))
		{
			myAnimator.SetTrigger("bunnyHop");
		}
		if (RuntimeServices.EqualityOperator(stunt, "manual"))
		{
			myAnimator.SetTrigger("manual");
		}
		if (RuntimeServices.EqualityOperator(stunt, "backflip360"))
		{
			myAnimator.SetTrigger("backflip360");
		}
		if (RuntimeServices.EqualityOperator(stunt, "rightflip180"))
		{
			myAnimator.SetTrigger("rightflip180");
		}
	}
}
