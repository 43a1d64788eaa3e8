/*
 * Detects a crash when this collider touches Ground (trigger or collision) or an Obstacle trigger,
 * then marks the parent bike and the gameScenario controlHub as crashed. Every frame it polls the
 * hub's restartBike flag; when it is set, it clears the crash flags here, on the bike, on the hub
 * and on OCC, restarts _bc, and puts the animated rider back in place of the ragdoll.
 */
using System;
using UnityEngine;

[Serializable]
public class Crashscript : MonoBehaviour
{
	public bool isdead;

	public bool restart;

	public GameObject ctrlHub;

	public biker_logic_mecanim blm;

	public ObstacleCollisionCheck OCC;

	public bicycle_code _bc;

	public virtual void Start()
	{
		ctrlHub = GameObject.Find("gameScenario");
	}

	public virtual void Update()
	{
		if (ctrlHub.GetComponent<controlHub>().restartBike)
		{
			isdead = false;
			GetComponentInParent<bicycle_code>().crashed = false;
			ctrlHub.GetComponent<controlHub>().crashed = false;
			// Clearing the request flag makes the reset run once per restart request.
			ctrlHub.GetComponent<controlHub>().restartBike = false;
			OCC.isdead = false;
			_bc.Restart();
			blm.ragdollLaunched = false;
			blm.ragDoll.SetActive(false);
			blm.gameObject.SetActive(value: true);
			blm.transform.Find("ROOT/Hips").gameObject.SetActive(value: true);
		}
	}

	public virtual void OnTriggerEnter(Collider otherObj)
	{
		if (otherObj.gameObject.CompareTag("Ground"))
		{
			SetEndState();
		}
		if (otherObj.gameObject.CompareTag("Obstacle"))
		{
			SetEndState();
		}
	}

	public virtual void OnCollisionEnter(Collision otherObj)
	{
		if (otherObj.gameObject.CompareTag("Ground"))
		{
			SetEndState();
		}
	}

	public virtual void SetEndState()
	{
		// The isdead guard means repeated hits after a crash change nothing until a restart clears
		// it.
		if (!isdead)
		{
			isdead = true;
			GetComponentInParent<bicycle_code>().crashed = true;
			GameObject.Find("gameScenario").GetComponent<controlHub>().crashed = true;
		}
	}

	public virtual void Main()
	{
	}
}
