// Stands in for TextMesh Pro (namespace TMPro): the text components, TextMeshPro (in the world) and TextMeshProUGUI (on a canvas).
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>The text and, through Graphic, its colour.</summary>
    public abstract class TMP_Text : Graphic
    {
        [SerializeField] protected string m_text = "";

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value; }
        }
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
