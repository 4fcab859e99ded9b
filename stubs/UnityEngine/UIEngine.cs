// Stand-in for Unity's UnityEngine types of the UI system (RectTransform, Canvas, CanvasGroup,
// Sprite, UIVertex): the engine is not available here. They hold what is set and draw nothing.
namespace UnityEngine
{
	// Anchors sit at the parent's origin and the pivot in the middle, so anchoredPosition is the
	// local position and rect is sizeDelta centred on it.
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }

		public Vector2 anchoredPosition
		{
			get => localPosition;
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}

		public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);

		// Bottom-left, top-left, top-right, bottom-right, in world space.
		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			var r = rect;
			fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0));
			fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0));
			fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0));
			fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0));
		}
	}

	public class Canvas : Behaviour { }

	public class CanvasGroup : Component
	{
		public float alpha { get; set; } = 1;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
	}

	public class Sprite : Object { }

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}
}
