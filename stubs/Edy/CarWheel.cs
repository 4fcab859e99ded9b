// Stand-in for the vehicle-physics package's wheel component (the package is not available here):
// sits beside a WheelCollider and hands it to CarControl as m_wheel.
using UnityEngine;

public class CarWheel : MonoBehaviour
{
	public WheelCollider m_wheel;

	public void Awake()
	{
		m_wheel = GetComponent<WheelCollider>();
	}
}
