// Stand-in for the UnityScript runtime's UnityScript.Lang.Extensions (the UnityScript runtime is not
// available here): the script language's "length" of a built-in array.
namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(System.Array array)
		{
			return array.Length;
		}
	}
}
