// Stand-in for the vehicle-physics package's CarSettings (the package is not available here): holds
// what is set.
using UnityEngine;

public class CarSettings : MonoBehaviour
{
	public bool abs;
	public float espLevel;
	public bool externalInput;
	public bool hasESP;
}
