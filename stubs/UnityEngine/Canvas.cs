// Stands in for Unity's engine: Canvas, CanvasGroup, RectTransformUtility and UIVertex.
namespace UnityEngine
{
    /// <summary>
    /// The canvas holds only its world camera, with no render mode, and RectTransformUtility has
    /// only the screen-to-local conversion.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        Camera m_Camera;

        public Camera worldCamera
        {
            get { return m_Camera; }
            set { m_Camera = value; }
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        float m_Alpha = 1f;
        bool m_Interactable = true;
        bool m_BlocksRaycasts = true;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public bool blocksRaycasts
        {
            get { return m_BlocksRaycasts; }
            set { m_BlocksRaycasts = value; }
        }
    }

    public static class RectTransformUtility
    {
        // Without a camera the screen point is taken as a world point (overlay canvas); with one, the
        // camera's ray through the point is cut with the rect's plane. False when they are parallel.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 hit;
            if (cam == null)
            {
                hit = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            }
            else
            {
                Vector3 origin = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
                Vector3 dir = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 1f)) - origin;
                Vector3 normal = rect.rotation * Vector3.forward;
                float denom = Vector3.Dot(normal, dir);
                if (System.Math.Abs(denom) < 1e-6f)
                {
                    return false;
                }
                hit = origin + dir * (Vector3.Dot(normal, rect.position - origin) / denom);
            }
            localPoint = rect.InverseTransformPoint(hit);
            return true;
        }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector4 uv0;
    }
}
