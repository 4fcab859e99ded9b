// Stand-in for the TerrainNeighbors helper script (not available here): holds a terrain tile's four
// neighbours as the scene sets them.
using UnityEngine;

public class TerrainNeighbors : MonoBehaviour
{
	public Terrain left;
	public Terrain top;
	public Terrain right;
	public Terrain bottom;
}
