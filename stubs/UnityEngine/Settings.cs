// Stand-in for Unity's UnityEngine.RenderSettings and QualitySettings (the engine is not available
// here): they hold what is set; nothing is rendered with them.
namespace UnityEngine
{
	public enum FogMode { Linear, ExponentialSquared }

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
		public static float fogDensity { get; set; } = 0.01f;
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300f;
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		static int level;

		public static float shadowDistance { get; set; }
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}
}
