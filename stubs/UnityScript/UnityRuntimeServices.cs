// Stand-in for the UnityScript runtime's UnityScript.Lang.UnityRuntimeServices (the UnityScript
// runtime is not available here): the helpers of compiled "for (x in collection)" loops.
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object collection)
		{
			return ((IEnumerable)collection).GetEnumerator();
		}

		// Writes a changed loop variable back into the collection. The scripts loop only over a
		// Transform's children, which are references, so there is nothing to write back.
		public static void Update(IEnumerator enumerator, object newValue)
		{
		}
	}
}
