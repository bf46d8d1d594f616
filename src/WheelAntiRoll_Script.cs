/*
 * Applies opposing vertical forces to the two wheels of one axle, in proportion to the difference
 * in their suspension travel.
 */
using System;
using UnityEngine;

[Serializable]
public class WheelAntiRoll_Script : MonoBehaviour
{
	public WheelCollider WheelL;
	public WheelCollider WheelR;
	
	public float AntiRoll;
	
	public WheelAntiRoll_Script()
	{
		this.AntiRoll = 5000f;
	}

	public new virtual void FixedUpdate()
	{
		WheelHit wheelHit;
		// A wheel that is not touching the ground counts as fully extended, with travel 1.
		float travelL = 1f;
		float travelR = 1f;
		bool groundHitL = this.WheelL.GetGroundHit(out wheelHit);
		if (groundHitL)
		{
			// Gives the fraction of suspension extension: the contact depth below the wheel, minus
			// the radius, divided by suspensionDistance.
			travelL = (-this.WheelL.transform.InverseTransformPoint(wheelHit.point).y
					- this.WheelL.radius)
					/ this.WheelL.suspensionDistance;
		}
		bool groundHitR = this.WheelR.GetGroundHit(out wheelHit);
		if (groundHitR)
		{
			travelR = (-this.WheelR.transform.InverseTransformPoint(wheelHit.point).y
					- this.WheelR.radius)
					/ this.WheelR.suspensionDistance;
		}
		// With travelL 0.2, travelR 0.6 and AntiRoll 5000, the force is -2000. The left wheel is
		// pushed 2000 along its up vector, and the right wheel 2000 against its own.
		float antiRollForce = (travelL - travelR) * this.AntiRoll;
		if (groundHitL)
		{
			this.rigidbody.AddForceAtPosition(this.WheelL.transform.up * -antiRollForce,
												this.WheelL.transform.position);
		}
		if (groundHitR)
		{
			this.rigidbody.AddForceAtPosition(this.WheelR.transform.up * antiRollForce,
												this.WheelR.transform.position);
		}
	}

	public new virtual void Main()
	{
	}
}
