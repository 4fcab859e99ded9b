// Stand-in for the vehicle-physics package's CarDamage (the package is not available here): the game
// only switches it off; it dents nothing.
using UnityEngine;

public class CarDamage : MonoBehaviour
{
}
