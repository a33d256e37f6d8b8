// Stands in for Unity UI's Graphic (UnityEngine.UI): colour, material and the mesh it builds with OnPopulateMesh.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        static Material defaultGraphicMaterial;

        [SerializeField] protected Material m_Material;
        [SerializeField] private Color m_Color = Color.white;

        // The mesh of the last UpdateGeometry, as the canvas would draw it (three vertices a triangle).
        readonly List<UIVertex> meshStream = new List<UIVertex>();

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        /// <summary>Its own material, else the one shared by every graphic without one.</summary>
        public virtual Material material
        {
            get
            {
                if (m_Material != null)
                {
                    return m_Material;
                }
                if (defaultGraphicMaterial == null)
                {
                    defaultGraphicMaterial = new Material(Shader.Find("UI/Default"));
                }
                return defaultGraphicMaterial;
            }
            set { m_Material = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        /// <summary>The local rect the mesh covers: the RectTransform's rect.</summary>
        protected Rect GetPixelAdjustedRect()
        {
            return rectTransform.rect;
        }

        /// <summary>Rebuilds the mesh: a fresh VertexHelper filled by OnPopulateMesh.</summary>
        protected virtual void UpdateGeometry()
        {
            VertexHelper vh = new VertexHelper();
            OnPopulateMesh(vh);
            vh.GetUIVertexStream(meshStream);
        }

        /// <summary>One quad over the rect in this graphic's colour, uv 0..1.</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = GetPixelAdjustedRect();
            vh.Clear();
            AddQuad(vh, r.xMin, r.yMin, r.xMax, r.yMax, 0f, 0f, 1f, 1f);
        }

        protected void AddQuad(VertexHelper vh, float x0, float y0, float x1, float y1, float u0, float v0, float u1, float v1)
        {
            int start = vh.currentVertCount;
            vh.AddVert(Vert(x0, y0, u0, v0));
            vh.AddVert(Vert(x0, y1, u0, v1));
            vh.AddVert(Vert(x1, y1, u1, v1));
            vh.AddVert(Vert(x1, y0, u1, v0));
            vh.AddTriangle(start, start + 1, start + 2);
            vh.AddTriangle(start + 2, start + 3, start);
        }

        UIVertex Vert(float x, float y, float u, float v)
        {
            UIVertex vert = new UIVertex();
            vert.position = new Vector3(x, y, 0f);
            vert.color = color;
            vert.uv0 = new Vector2(u, v);
            return vert;
        }
    }
}
