/*
 * Drives a player car with WheelColliders from the Vertical and Horizontal input axes, and lets
 * number keys 1–4 choose which of four cameras is active. Each frame, Update reads the rear wheel
 * speeds to compute EngineRPM. It then calls ShiftGears to pick a gear and uses the chosen ratio
 * for rear motor torque. The same frame sets the tachometer needle, engine sound pitch, drag,
 * center of mass and a steering angle that shrinks with speed.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerCar_Script : MonoBehaviour
{
	public Camera camera1;
	public Camera camera2;
	public Camera camera3;
	public Camera camera4;
	
	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider BackLeftWheel;
	public WheelCollider BackRightWheel;
	
	public Collider Tacho_meter;
	public float[] GearRatio;
	public int CurrentGear;
	public float EngineTorque;
	public float MaxEngineRPM;
	public float MinEngineRPM;
	private float EngineRPM;
	
	public float mass_center;
	
	public float slip1;
	public float slip2;
	
	
	public PlayerCar_Script()
	{
		this.EngineTorque = 600f;
		this.MaxEngineRPM = 3000f;
		this.MinEngineRPM = 1000f;
		this.mass_center = 0.025f;
	}

	public new virtual void Start()
	{
		// Only the starting height of the center of mass; Update overwrites its y every frame.
		this.rigidbody.centerOfMass = new Vector3(
						this.rigidbody.centerOfMass.x,
						-1,
						this.rigidbody.centerOfMass.z);
		this.camera1.enabled = true;
		this.camera2.enabled = false;
		this.camera3.enabled = false;
		this.camera4.enabled = false;
	}

	public new virtual void Update()
	{
		// Each branch enables one camera and disables the other three. If several keys go down in
		// one frame, the "1" check runs last and wins.
		if (Input.GetKeyDown("4"))
		{
			this.camera1.enabled = false;
			this.camera2.enabled = false;
			this.camera3.enabled = false;
			this.camera4.enabled = true;
		}
		if (Input.GetKeyDown("3"))
		{
			this.camera1.enabled = false;
			this.camera2.enabled = false;
			this.camera4.enabled = false;
			this.camera3.enabled = true;
		}
		if (Input.GetKeyDown("2"))
		{
			this.camera1.enabled = false;
			this.camera3.enabled = false;
			this.camera4.enabled = false;
			this.camera2.enabled = true;
		}
		if (Input.GetKeyDown("1"))
		{
			this.camera1.enabled = true;
			this.camera2.enabled = false;
			this.camera3.enabled = false;
			this.camera4.enabled = false;
		}
		// The needle is reset, then given a fixed base pose, then tilted by EngineRPM/10, capped
		// at 220°. For example, 1500 rpm gives a 150° tilt. EngineRPM here is the value from the
		// previous frame.
		this.Tacho_meter.transform.localRotation = Quaternion.identity;
		this.Tacho_meter.transform.Rotate(320, 245, 0);
		this.Tacho_meter.transform.Rotate(
			-Mathf.Clamp(this.EngineRPM / 10, 0f, 220f), 0, 0);
		
		// Lowers the center of mass as speed grows. At 14 m/s, 0.3 + 14/35 = 0.7, so y = -0.7.
		// From 31.5 m/s upward the value stays at the 1.2 cap.
		this.mass_center = Mathf.Clamp(0.3f + this.rigidbody.velocity.magnitude / 35, 0.02f, 1.2f);
		this.rigidbody.centerOfMass = new Vector3(
			this.rigidbody.centerOfMass.x,
			-this.mass_center,
			this.rigidbody.centerOfMass.z);
		
		// Drag grows linearly with speed, so 25 m/s gives 0.2.
		this.rigidbody.drag = this.rigidbody.velocity.magnitude / 125;
		
		// EngineRPM is the average rear wheel rpm times the current gear ratio.
		this.EngineRPM =
			(this.BackLeftWheel.rpm + this.BackRightWheel.rpm) / 2
			* this.GearRatio[this.CurrentGear];
		
		
		// Runs before the torque lines, so torque uses the newly chosen gear while EngineRPM still
		// reflects the old one.
		this.ShiftGears();
		// At 1500 of 3000 rpm the pitch is 0.5 + 0.75 = 1.25. It reaches the cap of 2 once
		// |EngineRPM| is at least 3750.
		this.audio.pitch = Mathf.Abs(this.EngineRPM / this.MaxEngineRPM) + 0.75f;
		if (!(this.audio.pitch <= 2f))
		{
			this.audio.pitch = 2f;
		}
		
		// Torque is divided by the gear ratio, so a ratio of 4 gives 150 times the Vertical axis
		// value.
		this.BackLeftWheel.motorTorque = this.EngineTorque / this.GearRatio[this.CurrentGear]
											* Input.GetAxis("Vertical");
		this.BackRightWheel.motorTorque = this.EngineTorque / this.GearRatio[this.CurrentGear]
											* Input.GetAxis("Vertical");
		
		// Full 35° steering applies up to 15 m/s. At 45 m/s the divisor is 3, so the maximum angle
		// is about 11.7°.
		this.FrontLeftWheel.steerAngle =
				35 * Input.GetAxis("Horizontal")
					/ Mathf.Clamp(this.rigidbody.velocity.magnitude / 15, 1f, 20f);
		this.FrontRightWheel.steerAngle =
				35 * Input.GetAxis("Horizontal")
					/ Mathf.Clamp(this.rigidbody.velocity.magnitude / 15, 1f, 20f);
	}

	/// <summary>
	/// When neither threshold is crossed, or no ratio fits, CurrentGear stays as it is.
	/// </summary>
	public virtual void ShiftGears()
	{
		if (!(this.EngineRPM < this.MaxEngineRPM))
		{
			// At or above MaxEngineRPM, chooses the lowest index whose ratio keeps the left rear
			// wheel rpm times that ratio under MaxEngineRPM.
			for (int i = 0; i < this.GearRatio.Length; i++)
			{
				if (!(this.BackLeftWheel.rpm * this.GearRatio[i] >= this.MaxEngineRPM))
				{
					this.CurrentGear = i;
					break;
				}
			}
		}
		if (!(this.EngineRPM > this.MinEngineRPM))
		{
			// At or below MinEngineRPM, scans from the highest index down and chooses the first
			// ratio that lifts the right rear wheel rpm times that ratio above MinEngineRPM.
			for (int j = this.GearRatio.Length - 1; j >= 0; j--)
			{
				if (!(this.BackRightWheel.rpm * this.GearRatio[j] <= this.MinEngineRPM))
				{
					this.CurrentGear = j;
					break;
				}
			}
		}
	}

	public new virtual void Main()
	{
	}
}
