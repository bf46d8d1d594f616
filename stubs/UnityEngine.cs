// Stand-in for the Unity engine: it draws and simulates nothing and holds only what src/ calls. Its
// host sets what the engine's devices and physics would: input, wheel rpm and ground, velocity.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class GameObject
{
	private static readonly List<GameObject> all = new List<GameObject>();
	private readonly List<Component> components = new List<Component>();
	public string tag;
	public Transform transform = new Transform();

	public GameObject()
	{
		all.Add(this);
	}

	public Camera camera => this.GetComponent<Camera>();

	public T AddComponent<T>() where T : Component, new()
	{
		T component = new T();
		component.gameObject = this;
		this.components.Add(component);
		return component;
	}

	public T GetComponent<T>() where T : Component => (T)this.components.Find(c => c is T);

	public static GameObject FindGameObjectWithTag(string tag) => all.FindLast(g => g.tag == tag);
}

public class Component
{
	public GameObject gameObject;
	public Transform transform => this.gameObject.transform;
	public Rigidbody rigidbody => this.gameObject.GetComponent<Rigidbody>();
	public AudioSource audio => this.gameObject.GetComponent<AudioSource>();
}

public class Behaviour : Component
{
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
}

public class Collider : Component
{
}

public class AudioSource : Behaviour
{
	public float pitch;
}

public class Transform
{
	public Vector3 position;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 up => this.localRotation * new Vector3(0, 1, 0);

	// Turns about the transform's own axes.
	public void Rotate(float x, float y, float z)
	{
		this.localRotation = this.localRotation * Quaternion.Euler(x, y, z);
	}

	public Vector3 InverseTransformPoint(Vector3 point)
	{
		Quaternion q = this.localRotation;
		return new Quaternion(-q.x, -q.y, -q.z, q.w) * (point - this.position);
	}
}

public class Camera : Behaviour
{
	public float fieldOfView = 60;

	public Vector3 ScreenToWorldPoint(Vector3 p)
	{
		float h = p.z * (float)Math.Tan(this.fieldOfView * Math.PI / 360);
		Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * h * Screen.width / Screen.height,
									(p.y / Screen.height * 2 - 1) * h, p.z);
		return this.transform.position + this.transform.localRotation * local;
	}
}

public class Rigidbody : Component
{
	public Vector3 centerOfMass, velocity;
	public float drag;
	// Totals since the host's physics step last read and cleared them.
	public Vector3 force, torque;

	public void AddForceAtPosition(Vector3 force, Vector3 position)
	{
		this.force = this.force + force;
		this.torque = this.torque + Vector3.Cross(position - (this.transform.position + this.centerOfMass), force);
	}
}

public struct WheelHit
{
	public Vector3 point;
}

public class WheelCollider : Collider
{
	public float rpm, radius, suspensionDistance, motorTorque, steerAngle;
	// Set by the host in place of physics.
	public bool isGrounded;
	public WheelHit hit;

	public bool GetGroundHit(out WheelHit hit)
	{
		hit = this.hit;
		return this.isGrounded;
	}
}

public static class Input
{
	// What the host set for this frame.
	public static readonly HashSet<string> keysDown = new HashSet<string>();
	public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

	/// <summary>
	/// In Unity this is true only in the frame the key goes down, and an unknown key name throws;
	/// here a name is true for as long as the host keeps it in the set, and an unknown name gives
	/// false.
	/// </summary>
	public static bool GetKeyDown(string name) => keysDown.Contains(name);

	/// <summary>
	/// In Unity an axis that is not set up throws, and Horizontal and Vertical are smoothed; here a
	/// missing axis gives 0 and a set value is returned exactly.
	/// </summary>
	public static float GetAxis(string name) => axes.GetValueOrDefault(name);
}

public static class Screen
{
	/// <summary>
	/// Fixed at 800 by 600, unlike Unity, which reports the real screen size.
	/// </summary>
	public static int width = 800, height = 600;
}

public static class Mathf
{
	/// <summary>
	/// Math.Clamp throws when min is greater than max; Unity's Mathf.Clamp does not throw.
	/// </summary>
	public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

	public static float Abs(float value) => Math.Abs(value);
}

public struct Vector3
{
	public float x, y, z;

	public Vector3(float x, float y, float z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public float magnitude => (float)Math.Sqrt(this.x * this.x + this.y * this.y + this.z * this.z);

	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

	public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
}

public struct Quaternion
{
	public float x, y, z, w;

	public Quaternion(float x, float y, float z, float w)
	{
		this.x = x;
		this.y = y;
		this.z = z;
		this.w = w;
	}

	public static Quaternion identity => new Quaternion(0, 0, 0, 1);

	// Degrees, turned about z, then x, then y.
	public static Quaternion Euler(float x, float y, float z) => Axis(y, 1) * Axis(x, 0) * Axis(z, 2);

	private static Quaternion Axis(float degrees, int axis)
	{
		float s = (float)Math.Sin(degrees * Math.PI / 360);
		return new Quaternion(axis == 0 ? s : 0, axis == 1 ? s : 0, axis == 2 ? s : 0, (float)Math.Cos(degrees * Math.PI / 360));
	}

	// The same rotation read back as Euler angles in degrees, each in 0..360.
	public Vector3 eulerAngles => new Vector3(
		Degrees(Math.Asin(Math.Clamp(2 * (this.w * this.x - this.y * this.z), -1, 1))),
		Degrees(Math.Atan2(2 * (this.x * this.z + this.w * this.y), 1 - 2 * (this.x * this.x + this.y * this.y))),
		Degrees(Math.Atan2(2 * (this.x * this.y + this.w * this.z), 1 - 2 * (this.x * this.x + this.z * this.z))));

	private static float Degrees(double radians) => (float)((radians * 180 / Math.PI + 360) % 360);

	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
		a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

	public static Vector3 operator *(Quaternion q, Vector3 v)
	{
		Vector3 u = new Vector3(q.x, q.y, q.z);
		Vector3 t = Vector3.Cross(u, v) * 2;
		return v + t * q.w + Vector3.Cross(u, t);
	}
}
