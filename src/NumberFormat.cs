/*
 * Declares three serializable int-backed values, numbered 0, 1 and 2 in order.
 */
using System;

[Serializable]
public enum NumberFormat : int
{
	Integer,
	Currency,
	Time
}
