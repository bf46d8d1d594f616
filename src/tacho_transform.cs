/*
 * Points a tachometer needle from the average rear wheel rpm each frame, after resetting it to a
 * fixed base pose.
 */
using System;
using UnityEngine;

[Serializable]
public class tacho_transform : MonoBehaviour
{
	public WheelCollider BackLeftWheel;
	public WheelCollider BackRightWheel;
	public int rpm;
	
	public new virtual void Update()
	{
		this.transform.localRotation = Quaternion.identity;
		this.transform.Rotate(320, 245, 0);
		// Rear wheels at 300 rpm each give 600/1.5 = 400. Integer division by 10 then truncates,
		// so 405 also gives a 40° tilt.
		this.rpm = (int)((this.BackLeftWheel.rpm + this.BackRightWheel.rpm) / 1.5f);
		this.transform.Rotate(-(this.rpm / 10), 0, 0);
	}

	public new virtual void Main()
	{
	}
}
