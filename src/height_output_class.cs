/*
 * Serializable height setting holding a value, a strength defaulting to one, and an initially open
 * foldout flag.
 */
using UnityEngine;

[System.Serializable]
public class height_output_class {
    public float value;
    public float strength;
    public bool perlin_foldout;

    public height_output_class() {
        strength = 1;
        perlin_foldout = true;
    }
}
