using System;
using UnityEngine;

[Serializable]
public class bicycle_code : MonoBehaviour
{
	public bool crashed;

	// Speed in km/h, from the Rigidbody.
	public static float bikeSpeed;

	// True while the player holds the controls back.
	public static bool isReverseOn;

	private controlHub outsideControls;

	private Vector3 startPosition;

	private float startHeading;

	public virtual void Start()
	{
		outsideControls = GameObject.Find("gameScenario").GetComponent<controlHub>();
		startPosition = transform.position;
		startHeading = transform.rotation.eulerAngles.y;
	}

	public virtual void Update()
	{
		bikeSpeed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
		isReverseOn = outsideControls.Vertical < 0;
	}

	// Puts the bike back where it stood at the start, upright and at rest.
	public virtual void Restart()
	{
		transform.position = startPosition;
		transform.rotation = Quaternion.Euler(0f, startHeading, 0f);
		GetComponent<Rigidbody>().velocity = Vector3.zero;
	}
}
