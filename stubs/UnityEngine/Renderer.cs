// Stands in for Unity's engine: Renderer, SpriteRenderer and MeshRenderer (state only; nothing is drawn).
namespace UnityEngine
{
    public class Renderer : Component
    {
        bool m_Enabled = true;
        int m_SortingOrder;
        Material m_Material;
        [System.NonSerialized] bool m_Instanced;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }

        public Material sharedMaterial
        {
            get { return m_Material; }
            set { m_Material = value; m_Instanced = false; }
        }

        // The first get gives this renderer its own copy of the shared material, as in Unity.
        public Material material
        {
            get
            {
                if (!m_Instanced && m_Material != null)
                {
                    m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" };
                    m_Instanced = true;
                }
                return m_Material;
            }
            set { sharedMaterial = value; }
        }
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        Sprite m_Sprite;
        Color m_Color = Color.white;
        bool m_FlipY;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public bool flipY
        {
            get { return m_FlipY; }
            set { m_FlipY = value; }
        }
    }
}
