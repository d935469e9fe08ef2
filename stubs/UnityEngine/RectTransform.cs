// Stand-in for UnityEngine.RectTransform (Unity engine core): a UI transform with anchors, pivot and size kept as plain
// state; anchoredPosition is the local position's x and y.
namespace UnityEngine
{
    /// <summary>
    /// The transform of a UI element.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        private Vector2 sizeDeltaValue = new Vector2(100f, 100f);

        private Vector2 anchorMinValue = new Vector2(0.5f, 0.5f);

        private Vector2 anchorMaxValue = new Vector2(0.5f, 0.5f);

        private Vector2 pivotValue = new Vector2(0.5f, 0.5f);

        internal RectTransform()
        {
        }

        /// <summary>Position of the pivot relative to the anchors: the local position's x and y.</summary>
        public Vector2 anchoredPosition
        {
            get
            {
                Vector3 p = localPosition;
                return new Vector2(p.x, p.y);
            }
            set
            {
                localPosition = new Vector3(value.x, value.y, localPosition.z);
            }
        }

        /// <summary>Size beyond the anchors' distance.</summary>
        public Vector2 sizeDelta
        {
            get { return sizeDeltaValue; }
            set { sizeDeltaValue = value; }
        }

        /// <summary>Lower-left anchor, normalized in the parent.</summary>
        public Vector2 anchorMin
        {
            get { return anchorMinValue; }
            set { anchorMinValue = value; }
        }

        /// <summary>Upper-right anchor, normalized in the parent.</summary>
        public Vector2 anchorMax
        {
            get { return anchorMaxValue; }
            set { anchorMaxValue = value; }
        }

        /// <summary>Normalized point the rectangle turns around.</summary>
        public Vector2 pivot
        {
            get { return pivotValue; }
            set { pivotValue = value; }
        }

        /// <summary>The rectangle in local space: sizeDelta plus the anchors' share of the parent's size.</summary>
        public Rect rect
        {
            get
            {
                float w = sizeDeltaValue.x;
                float h = sizeDeltaValue.y;
                if (parentTransform is RectTransform p)
                {
                    Rect pr = p.rect;
                    w += (anchorMaxValue.x - anchorMinValue.x) * pr.width;
                    h += (anchorMaxValue.y - anchorMinValue.y) * pr.height;
                }
                return new Rect(-pivotValue.x * w, -pivotValue.y * h, w, h);
            }
        }

        /// <summary>Lower-left corner offset from the lower-left anchor.</summary>
        public Vector2 offsetMin
        {
            get
            {
                Vector2 a = anchoredPosition;
                return new Vector2(a.x - sizeDeltaValue.x * pivotValue.x, a.y - sizeDeltaValue.y * pivotValue.y);
            }
            set
            {
                Vector2 current = offsetMin;
                float dx = value.x - current.x;
                float dy = value.y - current.y;
                sizeDeltaValue = new Vector2(sizeDeltaValue.x - dx, sizeDeltaValue.y - dy);
                Vector2 a = anchoredPosition;
                anchoredPosition = new Vector2(a.x + dx * (1f - pivotValue.x), a.y + dy * (1f - pivotValue.y));
            }
        }

        /// <summary>Upper-right corner offset from the upper-right anchor.</summary>
        public Vector2 offsetMax
        {
            get
            {
                Vector2 a = anchoredPosition;
                return new Vector2(a.x + sizeDeltaValue.x * (1f - pivotValue.x), a.y + sizeDeltaValue.y * (1f - pivotValue.y));
            }
            set
            {
                Vector2 current = offsetMax;
                float dx = value.x - current.x;
                float dy = value.y - current.y;
                sizeDeltaValue = new Vector2(sizeDeltaValue.x + dx, sizeDeltaValue.y + dy);
                Vector2 a = anchoredPosition;
                anchoredPosition = new Vector2(a.x + dx * pivotValue.x, a.y + dy * pivotValue.y);
            }
        }

        internal override void CopyLocalState(Transform _other)
        {
            base.CopyLocalState(_other);
            if (_other is RectTransform r)
            {
                sizeDeltaValue = r.sizeDeltaValue;
                anchorMinValue = r.anchorMinValue;
                anchorMaxValue = r.anchorMaxValue;
                pivotValue = r.pivotValue;
            }
        }
    }
}
