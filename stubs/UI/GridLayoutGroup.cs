// Stands in for Unity UI's GridLayoutGroup (UnityEngine.UI): lays its active children out in cells, row by row.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class GridLayoutGroup : MonoBehaviour
    {
        [SerializeField] private Vector2 m_CellSize = new Vector2(100f, 100f);
        [SerializeField] private int m_ConstraintCount = 2;

        public Vector2 cellSize
        {
            get { return m_CellSize; }
            set { m_CellSize = value; }
        }

        /// <summary>Cells a row (a fixed column count).</summary>
        public int constraintCount
        {
            get { return m_ConstraintCount; }
            set { m_ConstraintCount = Mathf.Max(1, value); }
        }

        /// <summary>
        /// Each frame, as the canvas rebuilds layouts: child i goes to column i % constraintCount and
        /// row i / constraintCount from the top left corner, sized to one cell.
        /// </summary>
        void LateUpdate()
        {
            Rect area = ((RectTransform)transform).rect;
            int i = 0;
            for (int c = 0; c < transform.childCount; c++)
            {
                Transform child = transform.GetChild(c);
                if (!child.gameObject.activeSelf)
                {
                    continue;
                }
                int col = i % m_ConstraintCount;
                int row = i / m_ConstraintCount;
                i++;
                RectTransform rt = child as RectTransform;
                Vector2 pivot = rt != null ? rt.pivot : new Vector2(0.5f, 0.5f);
                if (rt != null)
                {
                    rt.sizeDelta = m_CellSize;
                }
                float x = area.xMin + (col + pivot.x) * m_CellSize.x;
                float y = area.yMax - (row + 1 - pivot.y) * m_CellSize.y;
                child.localPosition = new Vector3(x, y, child.localPosition.z);
            }
        }
    }
}
