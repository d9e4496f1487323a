/*
 * Builds a cut-out overlay on a 1000 by 600 canvas, with two holes placed as its Mask01 and Mask02
 * children, and checks the mesh it builds and which screen points let clicks through. The tests
 * share static scene state, including the object list that every played frame updates, so parallel
 * runs are turned off.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class OverlayTests
{
    // A 1000x600 overlay canvas centred on the screen, with the overlay on it and both holes
    // sized and placed, after one played frame.
    internal static CutOutGraphicTest Overlay(float x1, float y1, float w1, float h1, float x2, float y2, float w2, float h2)
    {
        RectTransform canvas = new GameObject("Canvas").AddComponent<RectTransform>();
        canvas.sizeDelta = new Vector2(1000, 600);
        // Centred at (500, 300), so the canvas spans screen (0, 0) to (1000, 600) and a screen
        // point is the overlay point plus (500, 300).
        canvas.localPosition = new Vector3(500, 300, 0);
        CutOutGraphicTest overlay = new GameObject("Overlay").AddComponent<CutOutGraphicTest>();
        overlay.transform.SetParent(canvas);
        // Mask01 and Mask02 exist as soon as the component is added, and the cast needs them to be
        // RectTransforms.
        RectTransform one = (RectTransform)overlay.transform.Find("Mask01");
        one.localPosition = new Vector3(x1, y1, 0);
        one.sizeDelta = new Vector2(w1, h1);
        RectTransform two = (RectTransform)overlay.transform.Find("Mask02");
        two.localPosition = new Vector3(x2, y2, 0);
        two.sizeDelta = new Vector2(w2, h2);
        // The mesh is built only by a played frame.
        Engine.PlayFrame(1f / 30);
        return overlay;
    }

    static bool Inside(float px, float py, float x, float y, float w, float h)
    {
        return Math.Abs(px - x) < w / 2 && Math.Abs(py - y) < h / 2;
    }

    static double Cross(Vector3 a, Vector3 b, float px, float py)
    {
        // Twice the signed area of a, b and the point: its sign tells which side of the edge from
        // a to b the point lies on.
        return (b.x - a.x) * (py - a.y) - (b.y - a.y) * (px - a.x);
    }

    // Sample points on a grid that meets no edge: none inside a hole is covered, and every other
    // point is covered by exactly one triangle.
    [Theory]
    [InlineData(-250, 100, 200, 150, 200, -50, 120, 240)]
    [InlineData(-100, -80, 300, 200, 20, 40, 260, 180)]
    [InlineData(148.5, 111.25, 200, 147, 194.75, 56.125, 88, 288)]
    [InlineData(274.5, 31.25, 167, 286, 289.75, -36.875, 235, 118)]
    public void MeshCoversTheOverlayOutsideTheHoles(float x1, float y1, float w1, float h1, float x2, float y2, float w2, float h2)
    {
        // The cases hold the holes apart, overlapping at a corner, and crossing each other.
        VertexHelper mesh = Overlay(x1, y1, w1, h1, x2, y2, w2, h2).mesh;
        // The grid is offset so that no point falls on a hole edge, where the strict tests would
        // be ambiguous.
        for (float px = -499.63f; px < 500; px += 7)
        {
            for (float py = -299.63f; py < 300; py += 7)
            {
                int covered = 0;
                for (int i = 0; i < mesh.indices.Count; i += 3)
                {
                    Vector3 a = mesh.vertices[mesh.indices[i]].position;
                    Vector3 b = mesh.vertices[mesh.indices[i + 1]].position;
                    Vector3 c = mesh.vertices[mesh.indices[i + 2]].position;
                    double d1 = Cross(a, b, px, py), d2 = Cross(b, c, px, py), d3 = Cross(c, a, px, py);
                    // Strictly inside for either winding, so a point on an edge counts for no
                    // triangle.
                    if ((d1 > 0 && d2 > 0 && d3 > 0) || (d1 < 0 && d2 < 0 && d3 < 0))
                    {
                        covered++;
                    }
                }
                bool hole = Inside(px, py, x1, y1, w1, h1) || Inside(px, py, x2, y2, w2, h2);
                Assert.True(covered == (hole ? 0 : 1), $"({px}, {py}) covered {covered} times");
            }
        }
    }

    [Fact]
    public void ClicksPassThroughTheHolesOnly()
    {
        CutOutGraphicTest overlay = Overlay(-250, 100, 200, 150, 200, -50, 120, 240);
        // Shifted by (500, 300), (260, 410) lies in the first hole and (700, 150) in the second,
        // and the screen centre lies in neither: false lets the click through, true keeps it on
        // the overlay.
        Assert.False(overlay.IsRaycastLocationValid(new Vector2(260, 410), null));
        Assert.False(overlay.IsRaycastLocationValid(new Vector2(700, 150), null));
        Assert.True(overlay.IsRaycastLocationValid(new Vector2(500, 300), null));
    }
}
