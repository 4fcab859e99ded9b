// Stand-in for Unity's UnityEngine.Terrain and TerrainData (the engine is not available here): they hold
// what is set and draw nothing. The alphamaps (one weight per texture layer for each point of the
// terrain's grid) are plain data, which the off-road check reads.
namespace UnityEngine
{
	public class Terrain : Behaviour
	{
		// The first enabled terrain on an active object.
		public static Terrain activeTerrain
		{
			get
			{
				foreach (Terrain t in FindObjectsOfType<Terrain>()) if (t.enabled) return t;
				return null;
			}
		}

		public TerrainData terrainData { get; set; }
		public float treeDistance { get; set; }
		public float treeBillboardDistance { get; set; }
		public float treeCrossFadeLength { get; set; }
		public float detailObjectDistance { get; set; }
		public float detailObjectDensity { get; set; }
	}

	public class TerrainData : Object
	{
		// [y, x, layer]
		float[,,] alphamaps = new float[0, 0, 0];

		public Vector3 size { get; set; }
		public int alphamapWidth { get { return alphamaps.GetLength(1); } }
		public int alphamapHeight { get { return alphamaps.GetLength(0); } }

		public float[,,] GetAlphamaps(int x, int y, int width, int height)
		{
			int layers = alphamaps.GetLength(2);
			float[,,] map = new float[height, width, layers];
			for (int j = 0; j < height; j++)
				for (int i = 0; i < width; i++)
					for (int l = 0; l < layers; l++) map[j, i, l] = alphamaps[y + j, x + i, l];
			return map;
		}

		// Writes map with its corner at (x, y); the alphamaps grow to hold it.
		public void SetAlphamaps(int x, int y, float[,,] map)
		{
			int h = System.Math.Max(alphamapHeight, y + map.GetLength(0));
			int w = System.Math.Max(alphamapWidth, x + map.GetLength(1));
			int layers = System.Math.Max(alphamaps.GetLength(2), map.GetLength(2));
			if (h != alphamapHeight || w != alphamapWidth || layers != alphamaps.GetLength(2))
			{
				float[,,] grown = new float[h, w, layers];
				for (int j = 0; j < alphamapHeight; j++)
					for (int i = 0; i < alphamapWidth; i++)
						for (int l = 0; l < alphamaps.GetLength(2); l++) grown[j, i, l] = alphamaps[j, i, l];
				alphamaps = grown;
			}
			for (int j = 0; j < map.GetLength(0); j++)
				for (int i = 0; i < map.GetLength(1); i++)
					for (int l = 0; l < map.GetLength(2); l++) alphamaps[y + j, x + i, l] = map[j, i, l];
		}
	}
}
