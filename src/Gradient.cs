/*
 * Tints UI vertices with a vertical gradient. One pass finds the lowest and highest vertex y. A
 * second pass blends each vertex colour from bottomColor to topColor by its height within that
 * range.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using UIVertex = UnityEngine.UIVertex;
using UIPrimitive = UnityEngine.UI.VertexHelper;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseVertexEffect {
  
  [SerializeField] Color32 topColor = Color.white;
  [SerializeField] Color32 bottomColor = Color.black;

  #region Vertex Effect
  public override void ModifyVertices(List<UIVertex> vertexList) {
    if (!IsActive()) {
      return;
    }

    if (vertexList.Count > 0) {
      int count = vertexList.Count;
      float bottomY = vertexList[0].position.y;
      float topY = vertexList[0].position.y;

      for (int i = 1; i < count; i++) {
        float y = vertexList[i].position.y;
        if (y > topY) {
          topY = y;
        } else if (y < bottomY) {
          bottomY = y;
        }
      }

      float dy = topY - bottomY;

      for (int i = 0; i < count; i++) {
        UIVertex v = vertexList[i];
        // Example: with bottomY 0 and topY 20, a vertex at y 5 is blended a quarter of the way
        // from bottomColor to topColor.
        v.color = Color32.Lerp(bottomColor, topColor, (v.position.y - bottomY) / dy);
        vertexList[i] = v;
      }
    }
  }
  #endregion
}
