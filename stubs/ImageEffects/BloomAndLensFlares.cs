// Stand-in for the Standard Assets image effect BloomAndLensFlares (the engine is not available here):
// the game only switches it on and off; it draws nothing.
using UnityEngine;

public class BloomAndLensFlares : MonoBehaviour
{
}
