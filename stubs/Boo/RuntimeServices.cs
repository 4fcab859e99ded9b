// Stand-in for the Boo runtime's Boo.Lang.Runtime.RuntimeServices (the Boo runtime is not available
// here): the late-bound helpers compiled scripts call, with their meaning: string concatenation,
// unboxing, coercion and equality that compares numbers by value.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Only addition with a string on one side is late-bound in the scripts: it joins the two.
		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			if (operatorName == "op_Addition" && (lhs is string || rhs is string))
			{
				return string.Concat(lhs, rhs);
			}
			throw new NotSupportedException(operatorName);
		}

		public static int UnboxInt32(object value)
		{
			return Convert.ToInt32(value);
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
			{
				return value;
			}
			return Convert.ChangeType(value, toType);
		}

		// Numbers are equal by value whatever their boxed types (1 equals 1f); anything else by Equals.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (IsNumber(lhs) && IsNumber(rhs))
			{
				return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			}
			return object.Equals(lhs, rhs);
		}

		private static bool IsNumber(object value)
		{
			TypeCode code = Convert.GetTypeCode(value);
			return code >= TypeCode.SByte && code <= TypeCode.Decimal;
		}
	}
}
