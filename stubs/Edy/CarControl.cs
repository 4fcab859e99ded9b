// Stand-in for the vehicle-physics package's CarControl (the package and a physics engine are not
// available here). It drives its rigidbody along its forward axis from the throttle, brake and gear
// inputs up to maxSpeed (m/s), turns it with the steering, and sets the wheels' rpm from that speed.
// A kinematic rigidbody stands still. The tuning fields the game sets are held and not used.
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
		float speed = 0f;
		if (!body.isKinematic)
		{
			float dt = Time.deltaTime;
			speed = Vector3.Dot(body.velocity, transform.forward);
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
			transform.rotation = transform.rotation * Quaternion.Euler(0f, yaw, 0f);
			transform.position += transform.forward * speed * dt;
			body.velocity = transform.forward * speed;
		}
		SetRpm(WheelFL, speed);
		SetRpm(WheelFR, speed);
		SetRpm(WheelRL, speed);
		SetRpm(WheelRR, speed);
	}

	private static void SetRpm(CarWheel wheel, float speed)
	{
		wheel.m_wheel.rpm = speed / (2f * Mathf.PI * wheel.m_wheel.radius) * 60f;
	}
}
