// The engine's part in a game, done here: builds the scene's objects as a Unity scene would hold
// them, starts the scripts, runs the frame loop and hands in contacts. The example and the tests
// share it.
using UnityEngine;

public class Scene
{
	public static readonly string[] Triggers = { "bunnyHop", "manual", "backflip360", "rightflip180" };

	public readonly controlHub hub;

	public readonly GameObject bike;

	public readonly bicycle_code bc;

	public readonly Crashscript crash;

	public readonly ObstacleCollisionCheck obstacle;

	public readonly GameObject rider;

	public readonly Animator animator;

	public readonly biker_logic_mecanim blm;

	public Scene()
	{
		GameObject.NewScene();
		hub = new GameObject("gameScenario").AddComponent<controlHub>();
		bike = new GameObject("rigid_bike");
		bike.AddComponent<Rigidbody>();
		bc = bike.AddComponent<bicycle_code>();
		crash = Child("crashSensor", bike.transform).gameObject.AddComponent<Crashscript>();
		crash.gameObject.AddComponent<Collider>();
		obstacle = Child("obstacleSensor", bike.transform).gameObject.AddComponent<ObstacleCollisionCheck>();
		obstacle.gameObject.AddComponent<Collider>();
		rider = Skeleton("biker");
		rider.transform.SetParent(bike.transform);
		animator = rider.AddComponent<Animator>();
		blm = rider.AddComponent<biker_logic_mecanim>();
		blm.myAnimator = animator;
		blm.bikeRideOn = bike;
		blm.ragDoll = Skeleton("ragDoll");
		blm.ragDoll.SetActive(value: false);
		blm.camPoint = Child("camPoint", bike.transform);
		blm.IK_rightHandTarget = Child("rightHandTarget", bike.transform);
		blm.IK_leftHandTarget = Child("leftHandTarget", bike.transform);
		blm.IK_rightLegTarget = Child("rightLegTarget", bike.transform);
		blm.IK_leftLegTarget = Child("leftLegTarget", bike.transform);
		blm.fakeCharPhysJoint = Child("fakeCharPhysJoint", bike.transform);
		crash.blm = blm;
		crash.OCC = obstacle;
		crash._bc = bc;
		bc.Start();
		crash.Start();
		blm.Start();
	}

	public void Frame()
	{
		Time.deltaTime = 1f / 60f;
		bc.Update();
		crash.Update();
		if (rider.activeInHierarchy)
		{
			blm.Update();
		}
		// Asked again: a crash in Update hides the rider, and then no IK pass runs.
		if (rider.activeInHierarchy)
		{
			blm.OnAnimatorIK(0);
		}
	}

	public void Run(int frames)
	{
		for (; frames > 0; frames--)
		{
			Frame();
		}
	}

	// The physics engine's part: the bike's velocity, from km/h.
	public void SetSpeed(float kmh)
	{
		bike.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, kmh / 3.6f);
	}

	// The restart control, pressed for the frame run here; Crashscript releases it.
	public void Restart()
	{
		hub.restartBike = true;
		Frame();
	}

	// A collider tagged tag meets a sensor: "hit" enters the crash sensor's trigger, "bump" touches
	// it solidly, "front" enters the obstacle sensor's trigger.
	public void Touch(string how, string tag)
	{
		Collider other = new GameObject(tag) { tag = tag }.AddComponent<Collider>();
		switch (how)
		{
			case "hit":
				crash.OnTriggerEnter(other);
				break;
			case "bump":
				crash.OnCollisionEnter(new Collision { gameObject = other.gameObject });
				break;
			case "front":
				obstacle.OnTriggerEnter(other);
				break;
		}
	}

	private static Transform Child(string name, Transform parent)
	{
		Transform child = new GameObject(name).transform;
		child.SetParent(parent);
		return child;
	}

	private static GameObject Skeleton(string name)
	{
		GameObject top = new GameObject(name);
		Transform bone = top.transform;
		foreach (string part in new[] { "ROOT", "Hips", "Spine", "Spine1", "Neck", "Head" })
		{
			bone = Child(part, bone);
		}
		return top;
	}
}
