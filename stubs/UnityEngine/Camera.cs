// Stands in for Unity's engine: Camera (projection onto the 1080 x 1920 screen; orthographic or perspective).
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        bool m_Orthographic;
        float m_OrthographicSize = 5f;
        float m_FieldOfView = 60f;
        float m_Aspect = -1f;

        public bool orthographic
        {
            get { return m_Orthographic; }
            set { m_Orthographic = value; }
        }

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        // Vertical, in degrees.
        public float fieldOfView
        {
            get { return m_FieldOfView; }
            set { m_FieldOfView = value; }
        }

        // Width over height: the screen's unless set.
        public float aspect
        {
            get { return m_Aspect > 0f ? m_Aspect : (float)Screen.width / Screen.height; }
            set { m_Aspect = value; }
        }

        // The enabled camera tagged "MainCamera" (else the first enabled camera) on an active object.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Object o in Runtime.FindAll(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (!c.m_Enabled)
                    {
                        continue;
                    }
                    if (c.m_GameObject.m_Tag == "MainCamera")
                    {
                        return c;
                    }
                    first = first ?? c;
                }
                return first;
            }
        }

        // Height of the view at distance z in front of the camera.
        float ViewHeight(float z) => m_Orthographic ? 2f * m_OrthographicSize : 2f * z * (float)Math.Tan(m_FieldOfView * Math.PI / 360.0);

        // Viewport: (0,0) bottom left to (1,1) top right; z is the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = ViewHeight(l.z), w = h * aspect;
            return h == 0f ? new Vector3(0.5f, 0.5f, l.z) : new Vector3(l.x / w + 0.5f, l.y / h + 0.5f, l.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = ViewHeight(position.z), w = h * aspect;
            Vector3 l = new Vector3((position.x / Screen.width - 0.5f) * w, (position.y / Screen.height - 0.5f) * h, position.z);
            return transform.position + transform.rotation * l;
        }
    }
}
