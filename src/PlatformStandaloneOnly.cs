/*
 * Leaves its game object as it is, because Awake does nothing.
 */
using UnityEngine;

[System.Serializable]
public class PlatformStandaloneOnly : MonoBehaviour
{
    public virtual void Awake()
    {
    }
}
