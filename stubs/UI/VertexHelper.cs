// Stands in for Unity UI's VertexHelper (UnityEngine.UI): the vertices and triangles a Graphic builds in OnPopulateMesh.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        readonly List<UIVertex> verts = new List<UIVertex>();
        readonly List<int> indices = new List<int>();

        public int currentVertCount
        {
            get { return verts.Count; }
        }

        public void Clear()
        {
            verts.Clear();
            indices.Clear();
        }

        public void AddVert(UIVertex v)
        {
            verts.Add(v);
        }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            indices.Add(idx0);
            indices.Add(idx1);
            indices.Add(idx2);
        }

        /// <summary>Adds the vertices as they are and the triangles as indices into them (offset past the vertices already held).</summary>
        public void AddUIVertexStream(List<UIVertex> vertices, List<int> triangleIndices)
        {
            int offset = verts.Count;
            verts.AddRange(vertices);
            foreach (int i in triangleIndices)
            {
                indices.Add(offset + i);
            }
        }

        /// <summary>Writes one vertex per triangle corner, three a triangle, into stream.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in indices)
            {
                stream.Add(verts[i]);
            }
        }
    }
}
