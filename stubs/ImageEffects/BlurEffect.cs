// Stand-in for the Standard Assets image effect BlurEffect (the engine is not available here): the
// game only switches it on and off; it draws nothing.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
}
