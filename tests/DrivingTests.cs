using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DrivingTests : TestWorld
{
	static TruckScript Truck { get { return OnMain<TruckScript>(); } }

	// The game from the title with the tutorial closed: the truck stands at truck_start1, facing north.
	static void StartDriving()
	{
		StartGame();
		Run("frames 30", "press UI/Menus/MenuTutorial/ButtonClose", "frames 5");
	}

	[Fact]
	public void HeldKeysDriveAndSteerTheTruckAndMenusHoldTheInput()
	{
		StartDriving();
		Vector3 start = Truck.objTruck.transform.position;

		Run("hold UpArrow", "hold RightArrow", "frames 60", "release RightArrow", "frames 90");
		Vector3 driven = Truck.objTruck.transform.position;
		Assert.True(Vector3.Distance(start, driven) > 20f);
		Assert.True(driven.x - start.x > 10f);
		Assert.DoesNotContain("SpeedNeedle: angle=-120", Run("show UI/HUD/Gauges"));

		// The brake wins over the held throttle; once stopped, the handbrake holds.
		Run("hold DownArrow", "frames 120", "release DownArrow");
		Assert.Equal(0f, Truck.cc_script.WheelRL.m_wheel.rpm);
		Assert.Equal(1f, Truck.cc_script.handbrakeInput);

		// An open menu holds the input: the throttle still held does nothing until it closes.
		Run("frames 10", "key f2", "frames 30");
		Assert.Equal(0f, Truck.cc_script.motorInput);
		Vector3 stopped = Truck.objTruck.transform.position;
		Run("key escape", "frames 30");
		Assert.Equal(1f, Truck.cc_script.motorInput);
		Assert.True(Vector3.Distance(stopped, Truck.objTruck.transform.position) > 1f);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void TheGearTogglesOnlyWhileTheTruckIsNearlyStopped()
	{
		StartDriving();
		float start = Truck.objTruck.transform.position.z;

		Assert.Contains("GearReverse: R", Run("key G", "show UI/HUD/Gauges"));
		Run("hold UpArrow", "frames 90");
		Assert.True(Truck.objTruck.transform.position.z < start - 3f);
		Assert.True(Truck.objTruck.rigidbody.velocity.magnitude <= 3f);
		Assert.Equal("reverse_1", Truck.reverse_audio[Truck.akt_truck].clip.name);

		// Moving: the key does nothing.
		Assert.Contains("GearReverse: R", Run("key G", "show UI/HUD/Gauges"));
		Assert.Equal(-1, Truck.cc_script.gearInput);

		Run("release UpArrow", "frames 30");
		Assert.Null(Truck.reverse_audio[Truck.akt_truck].clip);
		Assert.Contains("GearForward: D", Run("key G", "show UI/HUD/Gauges"));
		Run("hold UpArrow", "frames 30");
		Assert.True(Truck.objTruck.rigidbody.velocity.z > 0f);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void TheViewKeyTogglesTheCockpitWithItsWheelAndMirrors()
	{
		PlayerPrefs.SetInt("show_rueckspiegel", 1);
		PlayerPrefs.Save();
		StartDriving();
		CockpitScript cockpit = GameObject.Find("COCKPIT").GetComponent<CockpitScript>();
		GameObject camera = GameObject.Find("Main Camera");

		Run("key C");
		Assert.True(cockpit.cockpit_an && cockpit.cockpit_cam.enabled);
		Assert.Same(Truck.objTruck.transform, camera.transform.parent);
		Assert.False(camera.GetComponent<CamMouseOrbit>().enabled);
		Assert.Same(Truck.rspiegel1_tex, GameObject.Find("COCKPIT/1-links/rspiegel1").renderer.material.mainTexture);
		Assert.False(Truck.rspiegel1_cam.camera.enabled);

		// The wheel turns with the steering: half a turn to the right at half lock.
		Run("hold RightArrow", "frames 15");
		Assert.Equal(Truck.cc_script.steerInput * 360f, cockpit.lenkrad.transform.localRotation.eulerAngles.y, 1);
		Run("release RightArrow");

		// With a menu open the key does nothing.
		Run("key f2", "key C", "key escape");
		Assert.True(cockpit.cockpit_an);

		Run("frames 2", "key C");
		Assert.False(cockpit.cockpit_an || cockpit.cockpit_cam.enabled);
		Assert.Null(camera.transform.parent);
		Assert.True(camera.GetComponent<CamMouseOrbit>().enabled && Truck.rspiegel1_cam.camera.enabled);

		// Outside the cockpit the view keys turn the orbit camera and zoom it in.
		Quaternion view = camera.transform.rotation;
		Run("hold Keypad4", "hold KeypadPlus", "frames 30", "release Keypad4", "release KeypadPlus");
		Assert.True(Quaternion.Angle(view, camera.transform.rotation) > 10f);
		Assert.True(camera.GetComponent<CamMouseOrbit>().distance < 15f);
		// So does moving the mouse with its right button held.
		view = camera.transform.rotation;
		Run("hold Mouse1", "mouse 640 360", "frames 1", "mouse 840 420", "frames 5", "release Mouse1");
		Assert.True(Quaternion.Angle(view, camera.transform.rotation) > 10f);

		// In the free camera the arrow keys move the focus point: the left arrow to the view's left.
		Transform focus = GameObject.Find("CamTarget").transform;
		Vector3 at = focus.position;
		Run("key f9", "hold LeftArrow", "frames 15", "release LeftArrow");
		Assert.True(Vector3.Dot(focus.position - at, Camera.main.transform.rotation * Vector3.right) < -1f);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void ATruckLeftOnItsSideIsPutBackWhereItLastStoodAndTheAccidentIsShown()
	{
		StartDriving();
		Transform truck = Truck.objTruck.transform;
		Vector3 stood = truck.position;
		// Upright at its start for a wheel check (every 2 s), then on its side 10 units east.
		Run("frames 70", "move ROAD_TRAIN/truck3 10 0 -20");
		truck.rotation = Quaternion.Euler(0f, 0f, 90f);

		Assert.Contains("Your truck had an accident.", Run("frames 300"));
		Assert.Equal(stood, truck.position);
		Assert.True((truck.rotation * Vector3.up).y > 0.99f);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void DrivingStraightTheNeedleShowsTheWheelsSpeedAndTheTruckEndsAtTheWall()
	{
		StartDriving();
		Run("move ROAD_TRAIN/truck3 -300 0 0", "hold UpArrow", "frames 300");
		// The needle shows the rear wheel's rpm / 12.5 on its 0..120 scale; the model's wheel is 1.0 high,
		// so Set_Wheel gives it a radius of 0.52.
		float rpm = Truck.objTruck.rigidbody.velocity.magnitude * 60f / (2f * Mathf.PI * 0.52f);
		float needle = float.Parse(Regex.Match(Run("show UI/HUD/Gauges"), @"SpeedNeedle: angle=(-?\d+)").Groups[1].Value);
		Assert.True(rpm > 300f);
		Assert.Equal(Mathf.Lerp(-120f, 120f, rpm / 12.5f / 120f), needle, 0.6f);

		// The boundary wall stops the truck on the terrain.
		Run("move ROAD_TRAIN/truck3 -300 0 3700", "frames 300");
		Assert.InRange(Truck.objTruck.transform.position.z, 3730f, 3745f);
		Assert.Equal(0f, Truck.cc_script.WheelRL.m_wheel.rpm);
		Assert.Equal(0, Engine.ErrorCount);
	}
}
