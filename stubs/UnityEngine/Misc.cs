// Stand-in for Unity's UnityEngine.SystemLanguage and WWW (the engine is not available here). There is
// no network: a request ends at once with no text and no texture.
namespace UnityEngine
{
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
		Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
		SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
		ChineseSimplified, ChineseTraditional, Unknown
	}

	public class WWW
	{
		public WWW(string url) { }

		public string text { get { return ""; } }
		public Texture2D texture { get { return null; } }
	}
}
