/*
 * A UI Image that swaps its usual quad for a grid of numVertsX by numVertsY vertices and makes the
 * grid ripple like a flag. The mesh is rebuilt every frame in play mode. On the first rebuild, the
 * base image's position and UV bounds are captured and used to lay out the grid and its triangles.
 * Each later rebuild offsets every grid vertex by time-based sine and cosine waves. In edit mode
 * the plain image is drawn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public sealed class FlagImage : Image
{
    [SerializeField] public int numVertsX = 6;
    [SerializeField] public int numVertsY = 6;

    [SerializeField] public float speedX = 5.0f;
    [SerializeField] public float speedY = 5.0f;
    [SerializeField] public float waveLengthX = 1.0f;
    [SerializeField] public float waveLengthY = 1.0f;
    [SerializeField] public float amplitudeX = 2.0f;
    [SerializeField] public float amplitudeY = 3.0f;
    [SerializeField] public float offsetScale = 0;

    /// <summary>
    /// Bounds of the base image's vertices, set once in FirstTime. The grid keeps that first size
    /// and UV range from then on.
    /// </summary>
    float minX;
    float maxX;
    float minY;
    float maxY;

    float minU;
    float maxU;
    float minV;
    float maxV;

    bool firstTime = true;
    /// <summary>
    /// Only element 0 is used afterward, as a template that carries color and other vertex data.
    /// </summary>
    List<UIVertex> originalVerts = new List<UIVertex>();

    List<Vector3> gridVerts;
    List<int> gridIndices;
    List<Vector2> gridUvs;

    void Update()
    {
        // Marks the geometry dirty every frame, so OnPopulateMesh and the wave run again each
        // frame.
        UpdateGeometry();
    }

    void FirstTime(VertexHelper vh)
    {
        originalVerts = new List<UIVertex>();
        vh.GetUIVertexStream(originalVerts);

        // Opposite extremes make sure the first vertex seen replaces every bound.
        minU = 999999;
        maxU = -999999;
        minV = 999999;
        maxV = -999999;
        minX = 999999;
        maxX = -999999;
        minY = 999999;
        maxY = -999999;
        foreach (var p in originalVerts)
        {
            var v = p;
            if (v.position.x > maxX) { maxX = v.position.x; }
            if (v.position.x < minX) { minX = v.position.x; }
            if (v.position.y > maxY) { maxY = v.position.y; }
            if (v.position.y < minY) { minY = v.position.y; }

            if (v.uv0.x > maxU) { maxU = v.uv0.x; }
            if (v.uv0.x < minU) { minU = v.uv0.x; }
            if (v.uv0.y > maxV) { maxV = v.uv0.y; }
            if (v.uv0.y < minV) { minV = v.uv0.y; }
        }

        gridVerts = new List<Vector3>();
        gridIndices = new List<int>();
        gridUvs = new List<Vector2>();
        for (int y = 0; y < numVertsY; y++)
        {
            for (int x = 0; x < numVertsX; x++)
            {
                // Maps column 0 to minX and the last column to maxX. With 6 columns, column 2
                // lands 40% of the way across.
                float xx = TNUtils.ScaleTo(minX, maxX, 0, numVertsX-1, x);
                float yy = TNUtils.ScaleTo(minY, maxY, 0, numVertsY-1, y);
                gridVerts.Add(new Vector3(xx, yy, 0));

                float uu = TNUtils.ScaleTo(minU, maxU, 0, numVertsX - 1, x);
                float vv = TNUtils.ScaleTo(minV, maxV, 0, numVertsY - 1, y);
                gridUvs.Add(new Vector2(uu, vv));
            }
        }

        // Two triangles per cell. A 6 by 6 grid has 36 vertices and 25 cells, which gives 150
        // indices.
        for (int y = 0; y < numVertsY - 1; y++)
        {
            for (int x = 0; x < numVertsX - 1; x++)
            {
                gridIndices.Add(CalcVertIndex(x, y));
                gridIndices.Add(CalcVertIndex(x + 1, y));
                gridIndices.Add(CalcVertIndex(x, y + 1));

                gridIndices.Add(CalcVertIndex(x + 1, y));
                gridIndices.Add(CalcVertIndex(x + 1, y + 1));
                gridIndices.Add(CalcVertIndex(x, y + 1));
            }
        }
    }

    int CalcVertIndex(int x, int y)
    {
        // Row-major: with numVertsX 6, cell (2, 1) is index 8.
        return (y * numVertsX) + x;
    }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        base.OnPopulateMesh(vh);

        // Outside play mode the base quad is kept, so the Inspector shows a flat image.
        if (!Application.isPlaying)
        {
            return;
        }

        if (firstTime)
        {
            FirstTime(vh);
            firstTime = false;
        }

        // here is the wavyness
        DoFlagWave(vh);
    }

    void DoFlagWave(VertexHelper vh)
    {
        List<UIVertex> verts = new List<UIVertex>();

        float t = Time.timeSinceLevelLoad;
        for (int y = 0; y < numVertsY; y++)
        {
            for (int x = 0; x < numVertsX; x++)
            {
                // positions
                var v1 = originalVerts[0];
                int index = CalcVertIndex(x, y);

                // The row-based sine term is added to x and the column-based cosine term to y, so
                // rows sway sideways and columns bob up and down.
                float posOffsetY = Mathf.Sin((t + waveLengthY * y) * speedY) * amplitudeY;
                float posOffsetX = Mathf.Cos((t + waveLengthX * x) * speedX) * amplitudeX;
                v1.position = gridVerts[index] + new Vector3(posOffsetY, posOffsetX, 0);
                v1.uv0 = gridUvs[index];

                verts.Add(v1);
            }
        }

        // Replaces the base quad entirely with the wavy grid.
        vh.Clear();
        vh.AddUIVertexStream(verts, gridIndices);
    }

    void DoRandomShuffleVerts(VertexHelper vh)
    {
        List<UIVertex> verts = new List<UIVertex>();

        for (int i = 0; i < gridVerts.Count; i++)
        {
            var v1 = originalVerts[0];

            float range = 10;
            Vector3 pos = new Vector3(TNRandom.RandBetweenFloat(-range, range), TNRandom.RandBetweenFloat(-range, range), 0);

            v1.position = gridVerts[i] + pos;
            v1.uv0 = gridUvs[i];

            verts.Add(v1);
        }

        vh.Clear();
        vh.AddUIVertexStream(verts, gridIndices);
    }
}
