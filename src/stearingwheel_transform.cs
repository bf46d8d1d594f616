/*
 * Turns a steering wheel model each frame in proportion to the Horizontal input axis.
 */
using System;
using UnityEngine;

[Serializable]
public class stearingwheel_transform : MonoBehaviour
{
	public new virtual void Update()
	{
		// Resetting first keeps rotations from adding up across frames. The fixed 280.9997° tilt
		// is applied after the input-driven turn.
		this.transform.localRotation = Quaternion.identity;
		this.transform.Rotate(
			Input.GetAxis("Horizontal"),
			Input.GetAxis("Horizontal") * 17,
			-Input.GetAxis("Horizontal") * 40
		);
		this.transform.Rotate(280.9997f, 0, 0);
	}

	public new virtual void Main()
	{
	}
}
