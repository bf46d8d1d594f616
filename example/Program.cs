// Does the engine's part: builds the car's scene, calls Start, then for each line of input sets
// that frame's input, calls Update and FixedUpdate and prints what the scripts set.
using System;
using System.Globalization;
using UnityEngine;

// Start runs once over all six behaviours before the first frame, so whatever the scripts set in
// Start, such as the HUD positions printed next, is in place before any input arrives.
Scene scene = new Scene();
scene.Call("Start");
// The HUD positions are printed once here, because Frame does not report them.
Console.WriteLine("hud1=" + Scene.Show(scene.hud1.transform.position) + " hud2=" + Scene.Show(scene.hud2.transform.position));
string line;
// ReadLine gives null at the end of input, which ends the loop; each input line is one frame and
// gives one output line.
while ((line = Console.ReadLine()) != null)
{
	Console.WriteLine(scene.Frame(line));
}

public class Scene
{
	public Rigidbody body;
	public PlayerCar_Script player;
	public WheelAntiRoll_Script antiRoll;
	public stearingwheel_transform steering;
	public tacho_transform tacho;
	public bord hud1;
	public bord hud2;
	/// <summary>
	/// Cameras 0 to 3 become camera1 to camera4 of the player; Frame reports the first enabled one
	/// as a number from 1, or 0 if none is enabled.
	/// </summary>
	public Camera[] cameras = new Camera[4];
	// Front left, front right, back left, back right.
	public WheelCollider[] wheels = new WheelCollider[4];
	/// <summary>
	/// Call visits the behaviours in this order, so in each frame the player runs first and the two
	/// HUDs run last.
	/// </summary>
	private MonoBehaviour[] behaviours;

	public Scene()
	{
		// This tagged camera is not one of the four player cameras; it is the only object given
		// the MainCamera tag.
		New<Camera>().gameObject.tag = "MainCamera";
		GameObject car = new GameObject();
		this.body = car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>();
		this.player = car.AddComponent<PlayerCar_Script>();
		this.antiRoll = car.AddComponent<WheelAntiRoll_Script>();
		for (int i = 0; i < 4; i++)
		{
			this.cameras[i] = New<Camera>();
			this.wheels[i] = New<WheelCollider>();
			// Even indexes go left (x = -0.8) and odd ones go right; the first two go front (z =
			// 1.3). For example, i = 3 gives (0.8, 0, -1.3).
			this.wheels[i].transform.position = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0, i < 2 ? 1.3f : -1.3f);
			this.wheels[i].radius = 0.4f;
			this.wheels[i].suspensionDistance = 0.2f;
		}
		this.player.camera1 = this.cameras[0];
		this.player.camera2 = this.cameras[1];
		this.player.camera3 = this.cameras[2];
		this.player.camera4 = this.cameras[3];
		this.tacho = New<tacho_transform>();
		// Each wheel object is shared: the front wheels also serve anti-roll, and the back wheels
		// also feed the tachometer, so one rpm the host sets reaches both scripts.
		this.player.FrontLeftWheel = this.antiRoll.WheelL = this.wheels[0];
		this.player.FrontRightWheel = this.antiRoll.WheelR = this.wheels[1];
		this.player.BackLeftWheel = this.tacho.BackLeftWheel = this.wheels[2];
		this.player.BackRightWheel = this.tacho.BackRightWheel = this.wheels[3];
		this.player.Tacho_meter = New<Collider>();
		this.player.GearRatio = new float[] { 3.5f, 2.5f, 1.8f, 1.3f, 1.0f };
		this.steering = New<stearingwheel_transform>();
		this.hud1 = New<bord>();
		this.hud1.type = 1;
		this.hud2 = New<bord>();
		this.hud2.type = 2;
		this.behaviours = new MonoBehaviour[] { this.player, this.antiRoll, this.steering, this.tacho, this.hud1, this.hud2 };
	}

	/// <summary>
	/// Each component gets its own GameObject and so its own Transform, so turning one needle does
	/// not move any other object.
	/// </summary>
	private static T New<T>() where T : Component, new() => new GameObject().AddComponent<T>();

	public void Call(string name)
	{
		foreach (MonoBehaviour behaviour in this.behaviours)
		{
			// GetMethod finds only a public method with exactly this name; a behaviour without one
			// is skipped through the null-conditional call.
			behaviour.GetType().GetMethod(name)?.Invoke(behaviour, null);
		}
	}

	public string Frame(string line)
	{
		// Everything the host drives is reset first, so a value missing from the line reads as
		// zero or absent in this frame instead of carrying over.
		Input.keysDown.Clear();
		Input.axes.Clear();
		this.wheels[0].isGrounded = this.wheels[1].isGrounded = false;
		this.wheels[2].rpm = this.wheels[3].rpm = 0;
		this.body.velocity = new Vector3();
		foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			// Each word is name=value; a word with no '=' throws at pair[1].
			string[] pair = word.Split('=');
			if (pair[0] == "key")
			{
				Input.keysDown.Add(pair[1]);
				continue;
			}
			// Values are comma-separated and parsed with the invariant culture. For example,
			// "rpm=1200,800" sets back left to 1200 and back right to 800.
			float[] value = Array.ConvertAll(pair[1].Split(','), s => float.Parse(s, CultureInfo.InvariantCulture));
			switch (pair[0])
			{
				case "v":
					Input.axes["Vertical"] = value[0];
					break;
				case "h":
					Input.axes["Horizontal"] = value[0];
					break;
				case "rpm":
					this.wheels[2].rpm = value[0];
					this.wheels[3].rpm = value[1];
					break;
				case "speed":
					this.body.velocity = new Vector3(0, 0, value[0]);
					break;
				case "ground":
					for (int i = 0; i < 2; i++)
					{
						this.wheels[i].isGrounded = true;
						// The hit point is the wheel lowered by the given value. For example, the
						// left wheel at (-0.8, 0, 1.3) with 0.5 gives (-0.8, -0.5, 1.3).
						this.wheels[i].hit.point = this.wheels[i].transform.position - new Vector3(0, value[i], 0);
					}
					break;
			}
		}
		this.Call("Update");
		// Force and torque are cleared between the two calls, so the roll that is reported comes
		// only from FixedUpdate.
		this.body.force = this.body.torque = new Vector3();
		this.Call("FixedUpdate");
		return "camera=" + (Array.FindIndex(this.cameras, c => c.enabled) + 1)
			+ " gear=" + this.player.CurrentGear
			+ " torque=" + Show(this.wheels[2].motorTorque)
			+ " steer=" + Show(this.wheels[0].steerAngle)
			+ " pitch=" + Show(this.player.audio.pitch)
			+ " centre=" + Show(this.body.centerOfMass.y)
			+ " drag=" + Show(this.body.drag)
			+ " meter=" + Show(this.player.Tacho_meter.transform.localRotation.eulerAngles)
			+ " tachoRpm=" + this.tacho.rpm
			+ " tacho=" + Show(this.tacho.transform.localRotation.eulerAngles)
			+ " wheel=" + Show(this.steering.transform.localRotation.eulerAngles)
			+ " roll=" + Show(this.body.torque);
	}

	/// <summary>
	/// Prints up to two decimals with no trailing zeros: 8.75f gives "8.75", and 2 gives "2".
	/// </summary>
	public static string Show(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);

	public static string Show(Vector3 v) => Show(v.x) + "," + Show(v.y) + "," + Show(v.z);
}
