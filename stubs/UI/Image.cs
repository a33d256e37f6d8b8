// Stands in for Unity UI's Image and RawImage (UnityEngine.UI): a sprite or a texture drawn over the rect, with fill.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public enum Type
        {
            Simple = 0,
            Filled = 3
        }

        public enum FillMethod
        {
            Horizontal = 0,
            Vertical = 1
        }

        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Type m_Type = Type.Simple;
        [SerializeField] private FillMethod m_FillMethod = FillMethod.Horizontal;
        [SerializeField] private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Type type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public FillMethod fillMethod
        {
            get { return m_FillMethod; }
            set { m_FillMethod = value; }
        }

        /// <summary>The shown part, 0..1, of a Filled image (from the left or the bottom).</summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        /// <summary>The quad over the rect; a Filled image cuts it (and its uvs) at fillAmount.</summary>
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = GetPixelAdjustedRect();
            vh.Clear();
            if (m_Type != Type.Filled)
            {
                AddQuad(vh, r.xMin, r.yMin, r.xMax, r.yMax, 0f, 0f, 1f, 1f);
            }
            else if (m_FillAmount > 0f && m_FillMethod == FillMethod.Horizontal)
            {
                AddQuad(vh, r.xMin, r.yMin, r.xMin + r.width * m_FillAmount, r.yMax, 0f, 0f, m_FillAmount, 1f);
            }
            else if (m_FillAmount > 0f)
            {
                AddQuad(vh, r.xMin, r.yMin, r.xMax, r.yMin + r.height * m_FillAmount, 0f, 0f, 1f, m_FillAmount);
            }
        }
    }

    public class RawImage : Graphic
    {
        [SerializeField] private Texture m_Texture;

        public Texture texture
        {
            get { return m_Texture; }
            set { m_Texture = value; }
        }
    }
}
