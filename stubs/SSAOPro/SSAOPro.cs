// Stand-in for the SSAOPro ambient-occlusion camera effect (not available here): the game only
// switches it on and off; it draws nothing.
using UnityEngine;

public class SSAOPro : MonoBehaviour
{
}
