// Stand-in for the UnityScript runtime's UnityScript.Lang.Array (the UnityScript runtime is not
// available here): the script language's growable list of any values.
namespace UnityScript.Lang
{
	public class Array : System.Collections.ArrayList
	{
	}
}
