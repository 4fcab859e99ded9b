// Stand-in for the Standard Assets image effect GlobalFog (the engine is not available here): holds
// the fog values that are set; draws nothing.
using UnityEngine;

public class GlobalFog : MonoBehaviour
{
	public float startDistance;
	public float globalDensity;
}
