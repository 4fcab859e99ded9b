using System;
using UnityEngine;

/// <summary>
/// Marks the rear mirror cameras, which TruckScript gives one each; it holds nothing.
/// </summary>
[Serializable]
public class CameraAlphaScript : MonoBehaviour
{
}
