// Stands in for Unity UI's ScrollRect (UnityEngine.UI): the content's vertical scroll position inside its view.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : MonoBehaviour
    {
        [SerializeField] private RectTransform m_Content;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        /// <summary>
        /// 0 with the content's bottom at the view's bottom, 1 with its top at the top (the content is
        /// a child of this ScrollRect, whose own rect is the view). Content no taller than the view
        /// reads 1 when it sits above the view's bottom, else 0.
        /// </summary>
        public float verticalNormalizedPosition
        {
            get
            {
                float contentMin, contentSize, viewMin, viewSize;
                Bounds(out contentMin, out contentSize, out viewMin, out viewSize);
                if (contentSize <= viewSize)
                {
                    return viewMin > contentMin ? 1f : 0f;
                }
                return (viewMin - contentMin) / (contentSize - viewSize);
            }
            set
            {
                float contentMin, contentSize, viewMin, viewSize;
                Bounds(out contentMin, out contentSize, out viewMin, out viewSize);
                float wantedMin = viewMin - value * (contentSize - viewSize);
                Vector3 p = m_Content.localPosition;
                m_Content.localPosition = new Vector3(p.x, p.y + wantedMin - contentMin, p.z);
            }
        }

        void Bounds(out float contentMin, out float contentSize, out float viewMin, out float viewSize)
        {
            Rect view = ((RectTransform)transform).rect;
            Rect c = m_Content.rect;
            float scale = m_Content.localScale.y;
            contentMin = m_Content.localPosition.y + c.yMin * scale;
            contentSize = c.height * scale;
            viewMin = view.yMin;
            viewSize = view.height;
        }
    }
}
