// Starts the scene, then reads the player's commands from standard input, one a line (README.md
// lists them), and prints the state after the start and after each command.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Makes float.Parse read a dot as the decimal point, and makes the printed numbers use one,
// whatever the machine's locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scene scene = new Scene();
Print();
string line;
// Ends when ReadLine gives null at the end of input.
while ((line = Console.ReadLine()) != null)
{
	// Runs of spaces count as one, and a blank line gives no words, so it is skipped without
	// printing.
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
	{
		continue;
	}
	try
	{
		switch (words[0])
		{
			case "steer":
				scene.hub.Horizontal = Number(1);
				scene.hub.Vertical = Number(2);
				break;
			case "shift":
				scene.hub.HorizontalMassShift = Number(1);
				scene.hub.VerticalMassShift = Number(2);
				break;
			case "speed":
				scene.SetSpeed(Number(1));
				break;
			case "tilt":
				scene.bike.transform.localEulerAngles = new Vector3(Number(1), 0f, Number(2));
				break;
			case "run":
				// The count is truncated, so run 2.7 runs two frames, and zero or a negative count
				// runs none.
				scene.Run((int)Number(1));
				break;
			case "hit":
			case "bump":
			case "front":
				scene.Touch(words[0], words[1]);
				break;
			case "restart":
				scene.Restart();
				break;
			case "stunt":
				scene.blm.PlayA(words[1]);
				break;
			default:
				// Unknown words share the catch below with bad numbers.
				throw new FormatException();
		}
	}
	catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
	{
		// A missing word gives IndexOutOfRangeException and a bad number gives FormatException,
		// and the state is not printed. A field set before the failure stays set, such as steer's
		// Horizontal when only the second number is bad.
		Console.WriteLine("unknown command: " + line);
		continue;
	}
	Print();

	float Number(int index) => float.Parse(words[index]);
}

void Print()
{
	Animator animator = scene.animator;
	Vector3 angles = scene.bike.transform.localEulerAngles;
	string triggers = string.Join(",", Scene.Triggers.Where(animator.GetBool));
	Console.WriteLine(
		$"lean={animator.GetFloat("lean"):0.00} moveAlong={animator.GetFloat("moveAlong"):0.00} reverseSpeed={animator.GetFloat("reverseSpeed"):0.00} " +
		$"layer2={animator.GetLayerWeight(2):0.00} layer3={animator.GetLayerWeight(3):0.00} animSpeed={animator.speed:0.00} rightFootIK={animator.GetIKPositionWeight(AvatarIKGoal.RightFoot):0.00} " +
		$"triggers=[{triggers}] bikeCrashed={scene.bc.crashed} hubCrashed={scene.hub.crashed} ragdoll={scene.blm.ragDoll.activeSelf} rider={scene.rider.activeSelf} " +
		$"kmh={bicycle_code.bikeSpeed:0.0} angleX={angles.x:0.0} angleZ={angles.z:0.0}");
}
