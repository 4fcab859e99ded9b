/*
 * Declares four serializable int-backed values, numbered from zero in declaration order.
 */
using System;

[Serializable]
public enum ContentType : int
{
	Text,
	Currency,
	TimeSpanS,
	RawText
}
