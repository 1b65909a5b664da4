// Stand-in for Unity 5's RectTransform: a Transform with a size; data only, no layout.
namespace UnityEngine
{
    // The pivot is the rect's centre and the anchors meet at the parent's origin, so anchoredPosition
    // is the local position's x and y, and the rect is sizeDelta centred on the pivot.
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        public RectTransform() { sizeDelta = new Vector2(100f, 100f); }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect { get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); } }
    }
}
