// Stand-in for the Unity engine, which hosts the scripts in src/ and which no registry serves.
// A plain scene of objects and components, with only the members that src/, example/ and tests/
// call; positions and rotations are not composed through parents.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Only a null test here; Unity's also gives false for a destroyed object.
		/// </summary>
		public static implicit operator bool(Object obj)
		{
			return obj != null;
		}
	}

	public sealed class GameObject : Object
	{
		private static readonly List<GameObject> scene = new List<GameObject>();

		private readonly List<Component> components = new List<Component>();

		public string tag = "Untagged";

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		// Not Unity's: the host calls it to start a new, empty scene.
		public static void NewScene()
		{
			scene.Clear();
		}

		public static GameObject Find(string name)
		{
			return scene.Find(obj => obj.name == name && obj.activeInHierarchy);
		}

		public void SetActive(bool value)
		{
			// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
			activeSelf = value;
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// Unlike Unity, no Awake or Start is called, so Scene calls each script's Start
			// itself.
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T component = t.gameObject.GetComponent<T>();
				if (component != null)
				{
					return component;
				}
			}
			return default;
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Collider : Component
	{
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Nothing moves the body here: the velocity stays as last set, where Unity's physics would
		/// change it each step.
		/// </summary>
		public Vector3 velocity { get; set; }

		public Vector3 centerOfMass { get; set; }
	}

	public class Collision
	{
		public GameObject gameObject { get; set; }
	}

	public class Transform : Component
	{
		private readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }

		public Vector3 position { get; set; }

		public Quaternion rotation { get; set; } = new Quaternion(0f, 0f, 0f, 1f);

		public Quaternion localRotation
		{
			get => rotation;
			set => rotation = value;
		}

		public Vector3 localEulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		public void SetParent(Transform parent)
		{
			this.parent?.children.Remove(this);
			this.parent = parent;
			parent?.children.Add(this);
		}

		// A path of child names, such as "ROOT/Hips"; inactive children are found too.
		public Transform Find(string path)
		{
			Transform found = this;
			foreach (string part in path.Split('/'))
			{
				found = found?.children.Find(child => child.name == part);
			}
			return found;
		}
	}

	public enum AvatarIKGoal
	{
		LeftFoot,
		RightFoot,
		LeftHand,
		RightHand
	}

	public class Animator : Component
	{
		private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		private readonly HashSet<string> triggers = new HashSet<string>();

		private readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();

		private readonly Dictionary<AvatarIKGoal, float> positionWeights = new Dictionary<AvatarIKGoal, float>();

		private readonly Dictionary<AvatarIKGoal, float> rotationWeights = new Dictionary<AvatarIKGoal, float>();

		private readonly Dictionary<AvatarIKGoal, Vector3> positions = new Dictionary<AvatarIKGoal, Vector3>();

		private readonly Dictionary<AvatarIKGoal, Quaternion> rotations = new Dictionary<AvatarIKGoal, Quaternion>();

		private Vector3 lookAtPosition;

		private float lookAtWeight;

		public float speed { get; set; } = 1f;

		public void SetFloat(string name, float value) => floats[name] = value;

		public float GetFloat(string name) => floats.GetValueOrDefault(name);

		public void SetTrigger(string name) => triggers.Add(name);

		/// <summary>
		/// A trigger, once set, stays set here; Unity resets a trigger when a transition consumes
		/// it.
		/// </summary>
		public bool GetBool(string name) => triggers.Contains(name);

		public void SetLayerWeight(int layerIndex, float weight) => layerWeights[layerIndex] = weight;

		public float GetLayerWeight(int layerIndex) => layerWeights.GetValueOrDefault(layerIndex);

		public void SetIKPositionWeight(AvatarIKGoal goal, float value) => positionWeights[goal] = value;

		public float GetIKPositionWeight(AvatarIKGoal goal) => positionWeights.GetValueOrDefault(goal);

		public void SetIKRotationWeight(AvatarIKGoal goal, float value) => rotationWeights[goal] = value;

		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) => positions[goal] = goalPosition;

		public Vector3 GetIKPosition(AvatarIKGoal goal) => positions.GetValueOrDefault(goal);

		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) => rotations[goal] = goalRotation;

		public void SetLookAtPosition(Vector3 lookAtPosition) => this.lookAtPosition = lookAtPosition;

		public void SetLookAtWeight(float weight) => lookAtWeight = weight;
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero => default;

		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
	}

	public record struct Quaternion(float x, float y, float z, float w)
	{
		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			double half = Math.PI / 360.0;
			double cx = Math.Cos(x * half), sx = Math.Sin(x * half);
			double cy = Math.Cos(y * half), sy = Math.Sin(y * half);
			double cz = Math.Cos(z * half), sz = Math.Sin(z * half);
			return new Quaternion((float)(cy * sx * cz + sy * cx * sz), (float)(sy * cx * cz - cy * sx * sz), (float)(cy * cx * sz - sy * sx * cz), (float)(cy * cx * cz + sy * sx * sz));
		}

		// Degrees from 0 to 360, in the order that Euler takes them.
		public Vector3 eulerAngles
		{
			get
			{
				double pitch = Math.Asin(Math.Clamp(2.0 * (w * x - y * z), -1.0, 1.0));
				double yaw = Math.Atan2(2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y));
				double roll = Math.Atan2(2.0 * (x * y + w * z), 1.0 - 2.0 * (x * x + z * z));
				return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
			}
		}

		private static float Degrees(double radians)
		{
			double degrees = radians * 180.0 / Math.PI % 360.0;
			return (float)(degrees < 0.0 ? degrees + 360.0 : degrees);
		}
	}

	public static class Mathf
	{
		// As Unity's: a value halfway between two integers goes to the even one.
		public static float Round(float f) => (float)Math.Round(f);
	}

	public static class Time
	{
		/// <summary>
		/// A writable field that the host sets; in Unity it is read-only and the engine sets it
		/// each frame.
		/// </summary>
		public static float deltaTime;
	}
}
