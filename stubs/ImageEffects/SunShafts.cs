// Stand-in for the Standard Assets image effect SunShafts (the engine is not available here): holds
// the intensity that is set; draws nothing.
using UnityEngine;

public class SunShafts : MonoBehaviour
{
	public float sunShaftIntensity;
}
