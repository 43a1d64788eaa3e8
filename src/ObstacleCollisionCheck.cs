/*
 * Marks the parent bike and the gameScenario controlHub as crashed the first time an
 * Obstacle-tagged trigger is entered; Crashscript clears isdead again on restart.
 */
using System;
using UnityEngine;

[Serializable]
public class ObstacleCollisionCheck : MonoBehaviour
{
	public bool isdead;

	public virtual void OnTriggerEnter(Collider otherObj)
	{
		if (otherObj.gameObject.CompareTag("Obstacle"))
		{
			SetEndState();
		}
	}

	public virtual void SetEndState()
	{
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
