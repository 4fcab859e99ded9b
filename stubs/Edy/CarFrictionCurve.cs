// Stand-in for the vehicle-physics package's wheel friction settings (the package is not available
// here): holds what is set.
[System.Serializable]
public struct CarFrictionCurve
{
	public float grip;
	public float gripRange;
	public float drift;
	public float driftSlope;
}
