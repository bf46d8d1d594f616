/*
 * Builds a new scene for every test, since xUnit creates the class once per test method, and runs
 * Start before each one. Each test then feeds Frame input lines and checks what the scripts set on
 * wheels, body, audio, cameras and transforms. The expected numbers are the scripts' rules worked
 * out for chosen inputs. Rotations are checked through Pose, not by comparing angles.
 */
using UnityEngine;
using Xunit;

// One class, as the tests share the engine's static Input and so run one at a time.
public class CarTests
{
	private readonly Scene scene = new Scene();

	public CarTests()
	{
		this.scene.Call("Start");
	}

	/// <summary>
	/// Two rotations match when they turn the x and y axes to within 0.001 of each other; two axes
	/// fix a rotation, and this also accepts q and -q, which are the same turn.
	/// </summary>
	private static void Pose(Quaternion expected, Transform actual)
	{
		foreach (Vector3 v in new[] { new Vector3(1, 0, 0), new Vector3(0, 1, 0) })
		{
			Assert.True((expected * v - actual.localRotation * v).magnitude < 0.001f);
		}
	}

	[Fact]
	public void KeysPickTheOneCameraThatIsOn()
	{
		// An empty key keeps camera 1 from Start, and "x" expects the camera that "2" chose, so an
		// unknown key leaves the choice unchanged.
		foreach (string key in new[] { "", "3", "4", "2", "x", "1" })
		{
			this.scene.Frame("key=" + key);
			Assert.Single(this.scene.cameras, c => c.enabled);
			Assert.True(this.scene.cameras[key == "" ? 0 : key == "x" ? 1 : int.Parse(key) - 1].enabled);
		}
	}

	[Fact]
	public void BackWheelsGetTorqueOverGearRatio()
	{
		this.scene.Frame("rpm=300,300 v=0.5");
		// 600 / 3.5 gives 171.43, and halving that gives 85.71 for each back wheel.
		Assert.Equal(600 / 3.5f / 2, this.scene.wheels[2].motorTorque, 0.01f);
		Assert.Equal(600 / 3.5f / 2, this.scene.wheels[3].motorTorque, 0.01f);
	}

	[Fact]
	public void GearsShiftUpByBackLeftAndDownByBackRightOrStay()
	{
		// Each expected gear depends on the gear the previous frame left, so these frames only
		// work in this order.
		string[] frames = { "1200,800", "3500,3500", "2500,2500", "100,900", "100,100" };
		int[] gears = { 2, 2, 4, 3, 3 };
		for (int i = 0; i < frames.Length; i++)
		{
			this.scene.Frame("rpm=" + frames[i]);
			Assert.Equal(gears[i], this.scene.player.CurrentGear);
		}
	}

	[Fact]
	public void PitchFollowsEngineRpmUpToTwo()
	{
		this.scene.Frame("rpm=200,400");
		Assert.Equal(1.1f, this.scene.player.audio.pitch, 0.001f);
		this.scene.Frame("rpm=3000,3000");
		Assert.Equal(2, this.scene.player.audio.pitch);
	}

	[Fact]
	public void SteeringShrinksWithSpeedWithinClamps()
	{
		this.scene.Frame("h=0.5 speed=30");
		Assert.Equal(8.75f, this.scene.wheels[0].steerAngle, 0.001f);
		Assert.Equal(8.75f, this.scene.wheels[1].steerAngle, 0.001f);
		this.scene.Frame("h=1 speed=10");
		Assert.Equal(35, this.scene.wheels[0].steerAngle, 0.001f);
		this.scene.Frame("h=1 speed=600");
		Assert.Equal(1.75f, this.scene.wheels[0].steerAngle, 0.001f);
	}

	[Fact]
	public void CentreOfMassSinksAndDragGrowsWithSpeed()
	{
		// This value is read before any frame, so it comes from Start alone.
		Assert.Equal(-1, this.scene.body.centerOfMass.y);
		this.scene.Frame("speed=17.5");
		Assert.Equal(-0.8f, this.scene.body.centerOfMass.y, 0.001f);
		Assert.Equal(0.14f, this.scene.body.drag, 0.001f);
		this.scene.Frame("speed=100");
		Assert.Equal(-1.2f, this.scene.body.centerOfMass.y, 0.001f);
	}

	[Fact]
	public void DashboardNeedleShowsLastFramesEngineRpmWithinClamps()
	{
		string[] frames = { "300,300", "3000,3000", "-300,-300", "0,0" };
		float[] angles = { 0, 105, 220, 0 };
		for (int i = 0; i < frames.Length; i++)
		{
			this.scene.Frame("rpm=" + frames[i]);
			// An angle of 0 means the rest pose Euler(320, 245, 0); a larger angle lowers the
			// first Euler value.
			Pose(Quaternion.Euler(320 - angles[i], 245, 0), this.scene.player.Tacho_meter.transform);
		}
	}

	[Fact]
	public void TachometerTurnsInWholeSteps()
	{
		this.scene.Frame("rpm=11,11");
		Assert.Equal(14, this.scene.tacho.rpm);
		Pose(Quaternion.Euler(319, 245, 0), this.scene.tacho.transform);
	}

	[Fact]
	public void SteeringWheelTurnsWithHorizontalAxis()
	{
		this.scene.Frame("h=0.5");
		Pose(Quaternion.Euler(0.5f, 8.5f, -20) * Quaternion.Euler(280.9997f, 0, 0), this.scene.steering.transform);
	}

	[Fact]
	public void AntiRollPushesOnlyGroundedWheels()
	{
		this.scene.Frame("ground=0.5,0.6");
		Assert.Equal(0, this.scene.body.force.magnitude, 0.001f);
		Assert.Equal(-4000, this.scene.body.torque.z, 0.01f);
		// The right wheel in the air: its travel is 1 and it gets no force.
		this.scene.wheels[1].isGrounded = false;
		// FixedUpdate is called directly here, bypassing Frame's reset, so the force is cleared by
		// hand first.
		this.scene.body.force = new Vector3();
		this.scene.antiRoll.FixedUpdate();
		Assert.Equal(2500, this.scene.body.force.y, 0.01f);
	}

	[Fact]
	public void HudGoesToBottomCornersByType()
	{
		Assert.Equal(-6.158f, this.scene.hud1.transform.position.x, 0.001f);
		Assert.Equal(6.158f, this.scene.hud2.transform.position.x, 0.001f);
		bord other = new GameObject().AddComponent<bord>();
		other.type = 3;
		// Start is called by hand because this object is not in the scene's behaviours; type 3
		// matches neither corner, so the object stays at the origin.
		other.Start();
		Assert.Equal(0, other.transform.position.magnitude);
	}
}
