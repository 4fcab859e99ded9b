// Stand-in for the vehicle-physics package's CarControl (the package and a physics engine are not
// available here). It drives its rigidbody along its forward axis from the throttle, brake and gear
// inputs up to maxSpeed (m/s), turns it with the steering, and sets the wheels' rpm from that speed.
// A kinematic rigidbody stands still. The units hitched to it are placed behind it (Physics.Hitch).
// It stops where it or a hitched unit would drive into a collider without a rigidbody (a wall, a
// building); the ground under it never holds it. The tuning fields the game sets are held and not used.
using System.Collections.Generic;
using UnityEngine;

public class CarControl : MonoBehaviour
{
	// Stand-in figures: full throttle gains motorMax * 2 m/s each second, full brake sheds
	// brakeMax * 20 m/s each second; the handbrake sheds 10 m/s and rolling 0.5 m/s each second.
	private const float MotorScale = 2f;
	private const float BrakeScale = 20f;
	private const float HandbrakeDeceleration = 10f;
	private const float RollingDeceleration = 0.5f;
	private const float Wheelbase = 5f;
	// A collider whose top is at most this far above the vehicle's origin is ground it drives over;
	// the vehicle stops with its colliders this deep in a wall, so the collision is heard.
	private const float StepHeight = 0.5f;
	private const float Skin = 0.1f;

	private bool stopped;

	public CarWheel WheelFL;
	public CarWheel WheelFR;
	public CarWheel WheelRL;
	public CarWheel WheelRR;

	public float steerInput;
	public float motorInput;
	public float brakeInput;
	public float handbrakeInput;
	public int gearInput;

	public float maxSpeed;
	public float steerMax;
	public float motorMax;
	public float brakeMax;

	public bool readUserInput;
	public bool optimized;
	public float brakeForceFactor;
	public float sidewaysDriftFriction;
	public float rollingFrictionSlip;
	public float brakeBalance;
	public bool reverseRequiresStop;
	public float antiRollLevel;
	public bool autoMotorMax;
	public bool autoBrakeMax;
	public CarFrictionCurve SidewaysWheelFriction;
	public float motorForceFactor;
	public bool tractionV3;
	public float airDrag;
	public float frictionDrag;
	public float motorPerformancePeak;

	public void FixedUpdate()
	{
		Rigidbody body = GetComponent<Rigidbody>();
		List<Collider> train = Train();
		float speed = 0f;
		if (!body.isKinematic)
		{
			float dt = Time.deltaTime;
			speed = stopped ? 0f : Vector3.Dot(body.velocity, transform.forward);
			speed += gearInput * motorInput * motorMax * MotorScale * dt;
			float deceleration = brakeInput * brakeMax * BrakeScale + handbrakeInput * HandbrakeDeceleration;
			if (motorInput == 0f)
			{
				deceleration += RollingDeceleration;
			}
			speed = Mathf.MoveTowards(speed, 0f, deceleration * dt);
			speed = Mathf.Clamp(speed, -maxSpeed, maxSpeed);

			// Bicycle model: turn rate = speed * tan(steering angle) / wheelbase.
			float steerAngle = steerInput * steerMax * Mathf.Deg2Rad;
			float yaw = speed * Mathf.Tan(steerAngle) / Wheelbase * Mathf.Rad2Deg * dt;
			List<Bounds> walls = Walls(train);
			Vector3 start = transform.position;
			Quaternion heading = transform.rotation;
			bool Place(float t)
			{
				transform.rotation = heading * Quaternion.Euler(0f, yaw * t, 0f);
				transform.position = start + transform.forward * speed * dt * t;
				return Meets(Train(), walls);
			}
			float reach = 1f;
			if (Place(1f))
			{
				// Halves the step towards the furthest point short of the wall.
				float blocked = 1f;
				reach = 0f;
				for (int i = 0; i < 10; i++)
				{
					float t = (reach + blocked) / 2f;
					if (Place(t)) blocked = t; else reach = t;
				}
				Place(reach);
			}
			// The collision hears the speed it met the wall with; then the vehicle stands.
			body.velocity = transform.forward * speed;
			stopped = reach < 1f;
			if (stopped) speed = 0f;
		}
		SetRpm(WheelFL, speed);
		SetRpm(WheelFR, speed);
		SetRpm(WheelRL, speed);
		SetRpm(WheelRR, speed);
	}

	// The colliders of this vehicle and of the units hitched to it, placed behind it.
	private List<Collider> Train()
	{
		List<Collider> own = new List<Collider>();
		foreach (Rigidbody unit in Physics.Hitch(GetComponent<Rigidbody>()))
			foreach (Collider c in unit.GetComponentsInChildren<Collider>()) if (c.enabled && !c.isTrigger) own.Add(c);
		return own;
	}

	// The boxes of the colliders without a rigidbody that stand above the ground and that the train
	// is not already in.
	private List<Bounds> Walls(List<Collider> train)
	{
		List<Bounds> walls = new List<Bounds>();
		foreach (Collider c in FindObjectsOfType<Collider>())
		{
			if (!c.enabled || c.isTrigger || c.attachedRigidbody != null) continue;
			Bounds b = c.bounds;
			if (b.max.y > transform.position.y + StepHeight && !Meets(train, new List<Bounds> { b })) walls.Add(b);
		}
		return walls;
	}

	// Whether one of the train's colliders is more than Skin deep in one of the boxes.
	private bool Meets(List<Collider> train, List<Bounds> boxes)
	{
		foreach (Collider own in train)
		{
			Bounds a = own.bounds;
			foreach (Bounds b in boxes)
				if (a.min.x + Skin < b.max.x && a.max.x - Skin > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y && a.min.z + Skin < b.max.z && a.max.z - Skin > b.min.z) return true;
		}
		return false;
	}

	private static void SetRpm(CarWheel wheel, float speed)
	{
		wheel.m_wheel.rpm = speed / (2f * Mathf.PI * wheel.m_wheel.radius) * 60f;
	}
}
