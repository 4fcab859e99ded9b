/*
 * Declares three serializable int-backed values, x, y and z, numbered 0 to 2.
 */
using System;

[Serializable]
public enum achse : int
{
	x,
	y,
	z
}
