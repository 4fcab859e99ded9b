// Stand-in for Unity's UnityEngine.SystemLanguage and WWW (the engine is not available here). There is
// no network: a request ends at once with no text, no texture and an error.
namespace UnityEngine
{
	public enum SystemLanguage
	{
		Arabic, Bulgarian, Chinese, Czech, Danish, Dutch, English, Finnish, French, German, Greek, Hungarian,
		Italian, Japanese, Korean, Norwegian, Polish, Portuguese, Romanian, Russian, Spanish, Swedish, Thai,
		Turkish, Ukrainian
	}

	public class WWW
	{
		public WWW(string url) { }

		public string text { get { return ""; } }
		public Texture2D texture { get { return null; } }
		public string error { get { return "not loaded"; } }
	}
}
