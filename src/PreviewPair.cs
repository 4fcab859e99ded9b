/*
 * Pairs a display name with a prefab GameObject.
 */
using UnityEngine;

[System.Serializable]
public struct PreviewPair {
    public string name;
    public GameObject prefab;

}
