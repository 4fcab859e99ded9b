// Stand-in for the UnityScript runtime's UnityScript.Lang.UnityBuiltins (the UnityScript runtime is
// not available here): the number parsing functions, reading numbers as the data files write them.
using System.Globalization;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static float parseFloat(string value)
		{
			return float.Parse(value, CultureInfo.InvariantCulture);
		}
	}
}
