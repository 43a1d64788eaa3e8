/*
 * Plain control fields: the host writes the inputs and the restart flag, and bicycle_code reads
 * Vertical.
 */
using System;
using UnityEngine;

[Serializable]
public class controlHub : MonoBehaviour
{
	public float Horizontal;

	public float Vertical;

	public float HorizontalMassShift;

	public float VerticalMassShift;

	public bool restartBike;

	public bool crashed;
}
