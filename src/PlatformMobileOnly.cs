/*
 * Deactivates its game object as soon as it wakes.
 */
using UnityEngine;

[System.Serializable]
public class PlatformMobileOnly : MonoBehaviour
{
    public virtual void Awake()
    {
        gameObject.SetActive(false);
    }
}
