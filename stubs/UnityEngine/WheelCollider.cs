// Stand-in for Unity's UnityEngine.WheelCollider and its JointSpring, WheelFrictionCurve and WheelHit
// (the engine is not available here): holds what is set. The vehicle stand-in sets rpm; with no
// physics engine a wheel stands on the ground unless it is tilted more than 60 degrees (its vehicle
// on its side or roof).
namespace UnityEngine
{
	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
		public float mass = 20f;
		public float suspensionDistance = 0.3f;
		public JointSpring suspensionSpring;
		public WheelFrictionCurve forwardFriction;
		public WheelFrictionCurve sidewaysFriction;

		public float rpm { get; internal set; }

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit();
			return (transform.rotation * Vector3.up).y > 0.5f;
		}
	}

	public struct JointSpring
	{
		public float spring;
		public float damper;
		public float targetPosition;
	}

	public struct WheelFrictionCurve
	{
		public float stiffness;
	}

	public struct WheelHit
	{
	}
}
