/*
 * Draws a solid overlay that fills its parent and leaves two rectangular holes, one for each child
 * RectTransform named Mask01 and Mask02, and lets pointer raycasts pass through those holes. Awake
 * stretches the overlay, finds or creates both children and caches their position and size. Each
 * frame, Update sorts the pair's relative placement into m_layout and marks the mesh dirty once
 * either child moves or resizes. OnPopulateMesh then reads the full rectangle from the base quad,
 * calls JudgeOverlap, and emits a fixed triangle set for the matching case to cover the area
 * outside both holes. IsRaycastLocationValid uses the same two RectTransforms to reject hits
 * inside the holes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 遮罩
/// </summary>
public class CutOutGraphicTest : Graphic, ICanvasRaycastFilter
{
    /// <summary>
    /// Says on which side of m_two the centre of m_one lies. Equal x counts as Right and equal y
    /// counts as Up. OnPopulateMesh uses it only to decide which child's edges go first in pos and
    /// which triangle set applies.
    /// </summary>
    private enum Layout
    {
        LeftUp,
        LeftDown,
        RightUp,
        RightDown,
    }

    /// <summary>
    /// Child rectangles cut out of the overlay. They are assigned in Awake, so they are null before
    /// it runs.
    /// </summary>
    private RectTransform m_one;
    private RectTransform m_two;

    /// <summary>
    /// Values recorded at the last change check in Update. When the live values differ from these,
    /// SetVerticesDirty is called.
    /// </summary>
    private Vector3 m_onePos;
    private Vector3 m_twoPos;

    private Vector2 m_oneSize;
    private Vector2 m_twoSize;

    /// <summary>
    /// Serialized, but Update overwrites it every frame from the children's positions, so an
    /// Inspector value lasts only until the next Update.
    /// </summary>
    [SerializeField]
    private Layout m_layout;

    /// <summary>
    /// Written by JudgeOverlap just before OnPopulateMesh reads it. It is true when the two holes
    /// intersect.
    /// </summary>
    private bool isOverlap;
    /// <summary>
    /// Scratch fields. temp holds one edge coordinate at a time while pos is filled; tempX and
    /// tempY hold the centre distances in JudgeOverlap.
    /// </summary>
    private float temp;
    private float tempX;
    private float tempY;

    /// <summary>
    /// Reused buffers, both cleared at the start of each OnPopulateMesh. verts receives the base
    /// quad's vertex stream and pos the eight hole edge coordinates.
    /// </summary>
    private List<UIVertex> verts = new List<UIVertex>();
    private List<float> pos = new List<float>();
    /// <summary>
    /// Turns off legacy mesh generation so Unity calls the VertexHelper overload of OnPopulateMesh
    /// below.
    /// </summary>
    protected CutOutGraphicTest()
    {
        useLegacyMeshGeneration = false;
    }

    protected override void Awake()
    {
        // Anchors at 0 and 1 with a zero sizeDelta make the overlay cover the parent's whole rect
        // with no margin.
        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.one;
        rectTransform.sizeDelta = Vector2.zero;
        rectTransform.localScale = Vector3.one;

        Vector2 center = new Vector2(0.5f, 0.5f);

        // Reuses an existing Mask01 child if present and otherwise creates one under this object;
        // the same steps follow for Mask02.
        Transform trans = transform.Find("Mask01");
        if (trans == null)
        {
            trans = new GameObject("Mask01").transform;
            trans.SetParent(transform);
        }
        m_one = trans.GetComponent<RectTransform>();
        if (m_one == null)
        {
            m_one = trans.gameObject.AddComponent<RectTransform>();
        }
        // Centre anchors and a zero size mean a hole starts with no area. Its localPosition is
        // left as found.
        m_one.anchorMin = center;
        m_one.anchorMax = center;
        m_one.sizeDelta = Vector2.zero;
        m_one.localScale = Vector2.one;

        // Caching the starting values means Update rebuilds only after the first real change.
        m_onePos = m_one.localPosition;
        m_oneSize = m_one.sizeDelta;

        trans = transform.Find("Mask02");
        if (trans == null)
        {
            trans = new GameObject("Mask02").transform;
            trans.SetParent(transform);
        }
        m_two = trans.GetComponent<RectTransform>();
        if (m_two == null)
        {
            m_two = trans.gameObject.AddComponent<RectTransform>();
        }
        m_two.anchorMin = center;
        m_two.anchorMax = center;
        m_two.sizeDelta = Vector2.zero;
        m_two.localScale = Vector2.one;

        m_twoPos = m_two.localPosition;
        m_twoSize = m_two.sizeDelta;
    }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        // Drawing is skipped only when both children are missing.
        if (!m_one && !m_two)
        {
            return;
        }

        // The base call writes the plain full-rect quad. Its stream is read only to recover the
        // four outer corners, and vh is cleared before the real mesh is built.
        base.OnPopulateMesh(vh);

        verts.Clear();
        pos.Clear();

        vh.GetUIVertexStream(verts);

        // Must run before the branches below, which read isOverlap.
        JudgeOverlap();

        // pos holds xMin, xMax, yMin, yMax of the left hole (indices 0–3) and then of the right
        // hole (4–7). In Left layouts m_one has the smaller x, otherwise m_two does, so "first" is
        // always the hole further left. Each edge is localPosition plus the rect offset: a hole at
        // x = -100 with width 80 and a centred pivot gives xMin -140 and xMax -60.
        if (m_layout == Layout.LeftDown || m_layout == Layout.LeftUp)
        {
            temp = m_one.localPosition.x + m_one.rect.xMin;
            pos.Add(temp);
            temp = m_one.localPosition.x + m_one.rect.xMax;
            pos.Add(temp);
            temp = m_one.localPosition.y + m_one.rect.yMin;
            pos.Add(temp);
            temp = m_one.localPosition.y + m_one.rect.yMax;
            pos.Add(temp);

            temp = m_two.localPosition.x + m_two.rect.xMin;
            pos.Add(temp);
            temp = m_two.localPosition.x + m_two.rect.xMax;
            pos.Add(temp);
            temp = m_two.localPosition.y + m_two.rect.yMin;
            pos.Add(temp);
            temp = m_two.localPosition.y + m_two.rect.yMax;
            pos.Add(temp);
        }
        else
        {
            temp = m_two.localPosition.x + m_two.rect.xMin;
            pos.Add(temp);
            temp = m_two.localPosition.x + m_two.rect.xMax;
            pos.Add(temp);
            temp = m_two.localPosition.y + m_two.rect.yMin;
            pos.Add(temp);
            temp = m_two.localPosition.y + m_two.rect.yMax;
            pos.Add(temp);

            temp = m_one.localPosition.x + m_one.rect.xMin;
            pos.Add(temp);
            temp = m_one.localPosition.x + m_one.rect.xMax;
            pos.Add(temp);
            temp = m_one.localPosition.y + m_one.rect.yMin;
            pos.Add(temp);
            temp = m_one.localPosition.y + m_one.rect.yMax;
            pos.Add(temp);
        }

        // The base quad's stream holds its two triangles (0,1,2) and (2,3,0) unrolled into six
        // vertices. Entries 0, 1, 2 and 4 are the four distinct corners, and entry 3 repeats
        // top-right.
        Vector3 bottomLeft = verts[0].position;//左下顶点
        Vector3 topLeft = verts[1].position;//左上顶点
        Vector3 topRight = verts[2].position;//右上顶点
        Vector3 bottomRight = verts[4].position;//右下顶点

        // The hole corners become mesh vertices 4–7 (first hole: bottom-left, top-left, top-right,
        // bottom-right) and 8–11 (second hole, same order), after the outer corners 0–3. Every
        // triangle index below uses this numbering.
        Vector3 firstBottomLeft = new Vector3(pos[0], pos[2], 0);//前1左下顶点
        Vector3 firstTopLeft = new Vector3(pos[0], pos[3], 0);//前1左上顶点
        Vector3 firstTopRight = new Vector3(pos[1], pos[3], 0);//前1右上顶点
        Vector3 firstBottomRight = new Vector3(pos[1], pos[2], 0);//前1右下顶点

        Vector3 secondBottomLeft = new Vector3(pos[4], pos[6], 0);//后1左下顶点
        Vector3 secondTopLeft = new Vector3(pos[4], pos[7], 0);//后1左上顶点
        Vector3 secondTopRight = new Vector3(pos[5], pos[7], 0);//后1右上顶点
        Vector3 secondBottomRight = new Vector3(pos[5], pos[6], 0);//后1右下顶点

        // After Clear, each vertex's index is its position in the AddVert sequence, so reordering
        // any AddVert shifts the meaning of every AddTriangle that follows.
        vh.Clear();

        vh.AddVert(bottomLeft, color, Vector2.zero);
        vh.AddVert(topLeft, color, Vector2.zero);
        vh.AddVert(topRight, color, Vector2.zero);
        vh.AddVert(bottomRight, color, Vector2.zero);
        vh.AddVert(firstBottomLeft, color, Vector2.zero);
        vh.AddVert(firstTopLeft, color, Vector2.zero);
        vh.AddVert(firstTopRight, color, Vector2.zero);
        vh.AddVert(firstBottomRight, color, Vector2.zero);
        vh.AddVert(secondBottomLeft, color, Vector2.zero);
        vh.AddVert(secondTopLeft, color, Vector2.zero);
        vh.AddVert(secondTopRight, color, Vector2.zero);
        vh.AddVert(secondBottomRight, color, Vector2.zero);

        // LeftDown and RightUp both leave the first hole lower-left and the second upper-right.
        // The else branch handles the first upper-left and the second lower-right.
        if (m_layout == Layout.LeftDown || m_layout == Layout.RightUp)
        {
            // Indices 12–15 are points on the outer edges where hole edges project onto them: the
            // left side at the first hole's top, the top at the second's left, the right side at
            // the second's bottom, and the bottom at the first's right. They split the frame into
            // strips for the triangles below.
            Vector3 leftEdgePoint = new Vector3(bottomLeft.x, pos[3], 0);//1新添加顶点
            Vector3 topEdgePoint = new Vector3(pos[4], topRight.y, 0);//2新添加顶点
            Vector3 rightEdgePoint = new Vector3(topRight.x, pos[6], 0);//3新添加顶点
            Vector3 bottomEdgePoint = new Vector3(pos[1], bottomLeft.y, 0);//4新添加顶点

            vh.AddVert(leftEdgePoint, color, Vector2.zero);
            vh.AddVert(topEdgePoint, color, Vector2.zero);
            vh.AddVert(rightEdgePoint, color, Vector2.zero);
            vh.AddVert(bottomEdgePoint, color, Vector2.zero);

            // The overlap cases are told apart first by how the first hole's left and bottom edges
            // compare with the second's, then by right or top edges. Each case adds its own extra
            // vertices from index 16 on.
            if (isOverlap)
            {
                // The first hole reaches at least as far left and down as the second. 16 is the
                // second's left x at the first's top y; 17 is the first's right x at the second's
                // bottom y.
                if (pos[2] <= pos[6] && pos[0] <= pos[4])
                {
                    Vector3 secondLeftFirstTop = new Vector3(pos[4], pos[3], 0);//5新添加顶点
                    Vector3 firstRightSecondBottom = new Vector3(pos[1], pos[6], 0);//6新添加顶点
                    vh.AddVert(secondLeftFirstTop, color, Vector2.zero);
                    vh.AddVert(firstRightSecondBottom, color, Vector2.zero);

                    // The first hole also reaches at least to the second's right edge.
                    if (pos[1] >= pos[5])
                    {
                        // The second hole reaches at least as high as the first, so 18 marks the
                        // second's right x at the first's top y.
                        if (pos[3] <= pos[7])
                        {
                            Vector3 secondRightFirstTop = new Vector3(pos[5], pos[3], 0);//7新添加顶点
                            vh.AddVert(secondRightFirstTop, color, Vector2.zero);

                            vh.AddTriangle(1, 12, 5);
                            vh.AddTriangle(1, 16, 5);
                            vh.AddTriangle(2, 10, 18);
                            vh.AddTriangle(2, 18, 6);
                            vh.AddTriangle(2, 6, 17);
                            vh.AddTriangle(2, 17, 14);
                            vh.AddTriangle(3, 17, 14);
                            vh.AddTriangle(3, 17, 15);
                            vh.AddTriangle(1, 13, 16);
                            vh.AddTriangle(0, 7, 15);
                            vh.AddTriangle(2, 13, 9);
                            vh.AddTriangle(2, 9, 10);
                        }
                        else
                        {
                            vh.AddTriangle(0, 7, 3);
                            vh.AddTriangle(1, 12, 5);
                            vh.AddTriangle(1, 6, 2);
                            vh.AddTriangle(2, 6, 3);
                            vh.AddTriangle(3, 6, 7);
                            vh.AddTriangle(1, 5, 6);
                        }
                        vh.AddTriangle(0, 12, 5);
                        vh.AddTriangle(0, 5, 4);
                        vh.AddTriangle(0, 4, 7);
                    }
                    else if (pos[1] <= pos[5])
                    {
                        // The first hole reaches at least as high as the second's top, so 18 is
                        // the first's right x at the second's top y.
                        if (pos[3] >= pos[7])
                        {
                            Vector3 firstRightSecondTop = new Vector3(pos[1], pos[7], 0);//8新添加顶点
                            vh.AddVert(firstRightSecondTop, color, Vector2.zero);

                            vh.AddTriangle(1, 12, 5);
                            vh.AddTriangle(1, 5, 6);
                            vh.AddTriangle(1, 6, 13);
                            vh.AddTriangle(13, 6, 2);
                            vh.AddTriangle(2, 6, 18);
                            vh.AddTriangle(2, 18, 10);
                            vh.AddTriangle(2, 10, 11);
                        }
                        else
                        {
                            vh.AddTriangle(12, 1, 16);
                            vh.AddTriangle(10, 2, 11);
                            vh.AddTriangle(1, 13, 16);
                            vh.AddTriangle(2, 13, 9);
                            vh.AddTriangle(2, 9, 10);
                        }
                        vh.AddTriangle(0, 7, 15);
                        vh.AddTriangle(2, 11, 14);
                        vh.AddTriangle(14, 17, 3);
                        vh.AddTriangle(3, 17, 15);
                        vh.AddTriangle(0, 12, 5);
                        vh.AddTriangle(0, 5, 4);
                        vh.AddTriangle(0, 4, 7);
                    }
                }
                else if (pos[2] > pos[6] && pos[0] < pos[4])
                {
                    Vector3 secondLeftFirstTop = new Vector3(pos[4], pos[3], 0);//5新添加顶点
                    Vector3 firstRightSecondBottom = new Vector3(pos[1], pos[6], 0);//6新添加顶点
                    Vector3 secondLeftFirstBottom = new Vector3(pos[4], pos[2], 0);//9新添加顶点
                    vh.AddVert(secondLeftFirstTop, color, Vector2.zero);
                    vh.AddVert(firstRightSecondBottom, color, Vector2.zero);
                    vh.AddVert(secondLeftFirstBottom, color, Vector2.zero);

                    // When the first hole also passes the second's right edge, 19 and 20 mark the
                    // second's right x at the first's top and bottom.
                    if (pos[1] > pos[5])
                    {
                        Vector3 secondRightFirstTop = new Vector3(pos[5], pos[3], 0);//7新添加顶点
                        Vector3 secondRightFirstBottom = new Vector3(pos[5], pos[2], 0);//10新添加顶点
                        vh.AddVert(secondRightFirstTop, color, Vector2.zero);
                        vh.AddVert(secondRightFirstBottom, color, Vector2.zero);

                        vh.AddTriangle(0, 8, 11);
                        vh.AddTriangle(0, 11, 17);
                        vh.AddTriangle(2, 10, 19);
                        vh.AddTriangle(2, 19, 6);
                        vh.AddTriangle(2, 6, 7);
                        vh.AddTriangle(2, 7, 17);
                        vh.AddTriangle(2, 17, 14);
                        vh.AddTriangle(20, 17, 11);
                        vh.AddTriangle(20, 17, 7);
                    }
                    else
                    {
                        vh.AddTriangle(0, 8, 17);
                        vh.AddTriangle(10, 2, 11);
                        vh.AddTriangle(2, 11, 14);
                    }
                    vh.AddTriangle(0, 12, 5);
                    vh.AddTriangle(0, 5, 4);
                    vh.AddTriangle(0, 4, 18);
                    vh.AddTriangle(0, 18, 8);
                    vh.AddTriangle(12, 1, 16);
                    vh.AddTriangle(1, 13, 16);
                    vh.AddTriangle(0, 17, 15);
                    vh.AddTriangle(13, 2, 9);
                    vh.AddTriangle(9, 10, 2);
                    vh.AddTriangle(15, 17, 3);
                    vh.AddTriangle(3, 17, 14);
                }
                else if (pos[0] > pos[4] && pos[2] < pos[6])
                {
                    Vector3 firstRightSecondBottom = new Vector3(pos[1], pos[6], 0);//6新添加顶点
                    Vector3 firstLeftSecondBottom = new Vector3(pos[0], pos[6], 0);//8新添加顶点

                    // The first hole rises above the second's top, so 16 and 19 mark the first's
                    // left and right x at the second's top y.
                    if (pos[3] > pos[7])
                    {
                        Vector3 firstLeftSecondTop = new Vector3(pos[0], pos[7], 0);//11新添加顶点
                        Vector3 firstRightSecondTop = new Vector3(pos[1], pos[7], 0);//2新添加顶点
                        vh.AddVert(firstLeftSecondTop, color, Vector2.zero);
                        vh.AddVert(firstRightSecondBottom, color, Vector2.zero);
                        vh.AddVert(firstLeftSecondBottom, color, Vector2.zero);
                        vh.AddVert(firstRightSecondTop, color, Vector2.zero);

                        vh.AddTriangle(0, 12, 9);
                        vh.AddTriangle(0, 9, 8);
                        vh.AddTriangle(9, 5, 16);
                        vh.AddTriangle(9, 5, 12);
                        vh.AddTriangle(12, 1, 5);
                        vh.AddTriangle(1, 5, 6);
                        vh.AddTriangle(1, 6, 2);
                        vh.AddTriangle(2, 6, 19);
                        vh.AddTriangle(2, 19, 10);
                    }
                    else
                    {
                        Vector3 secondLeftFirstTop = new Vector3(pos[4], pos[3], 0);//5新添加顶点
                        vh.AddVert(secondLeftFirstTop, color, Vector2.zero);
                        vh.AddVert(firstRightSecondBottom, color, Vector2.zero);
                        vh.AddVert(firstLeftSecondBottom, color, Vector2.zero);

                        vh.AddTriangle(0, 12, 16);
                        vh.AddTriangle(0, 16, 8);
                        vh.AddTriangle(12, 1, 16);
                        vh.AddTriangle(1, 13, 16);
                        vh.AddTriangle(13, 2, 9);
                        vh.AddTriangle(9, 10, 2);
                    }
                    vh.AddTriangle(0, 8, 18);
                    vh.AddTriangle(0, 18, 4);
                    vh.AddTriangle(0, 4, 7);
                    vh.AddTriangle(0, 7, 15);


                    vh.AddTriangle(10, 2, 11);
                    vh.AddTriangle(2, 11, 14);
                    vh.AddTriangle(15, 17, 3);
                    vh.AddTriangle(3, 17, 14);
                }
                else
                {
                    // In the remaining case the first hole starts no further left and no lower
                    // than the second, while its centre is no further right or up. With centred
                    // pivots it then lies inside the second hole, so only the frame around corners
                    // 8–11 is filled.
                    vh.AddTriangle(0, 1, 9);
                    vh.AddTriangle(0, 9, 8);
                    vh.AddTriangle(1, 9, 2);
                    vh.AddTriangle(2, 9, 10);
                    vh.AddTriangle(2, 10, 11);
                    vh.AddTriangle(2, 11, 3);
                    vh.AddTriangle(3, 11, 8);
                    vh.AddTriangle(3, 8, 0);
                }
                // Returning here keeps the separate-hole triangles below from being added as well.
                return;
            }

            // The holes are apart, with the first wholly below and left of the second. The first's
            // top-right corner (6) and the second's bottom-left (8) bridge the gap directly, with
            // no extra vertices.
            if (pos[3] < pos[6] && pos[1] < pos[4])
            {
                vh.AddTriangle(12, 1, 6);
                vh.AddTriangle(1, 6, 8);
                vh.AddTriangle(1, 13, 8);
                vh.AddTriangle(14, 8, 3);
                vh.AddTriangle(6, 8, 3);
                vh.AddTriangle(3, 6, 15);
            }
            else
            {
                // The holes are apart but share an x or y range. 16 (second's left x, first's top
                // y) and 17 (first's right x, second's bottom y) bridge the space between them.
                Vector3 secondLeftFirstTop = new Vector3(pos[4], pos[3], 0);//5新添加顶点
                Vector3 firstRightSecondBottom = new Vector3(pos[1], pos[6], 0);//6新添加顶点
                vh.AddVert(secondLeftFirstTop, color, Vector2.zero);
                vh.AddVert(firstRightSecondBottom, color, Vector2.zero);
                vh.AddTriangle(12, 1, 16);
                vh.AddTriangle(1, 13, 16);
                vh.AddTriangle(14, 17, 3);
                vh.AddTriangle(3, 17, 15);
                vh.AddTriangle(6, 8, 17);
                vh.AddTriangle(6, 8, 16);
            }
            // Shared by both separate-hole cases: these fill the strips left of and below the
            // first hole, then above and right of the second.
            vh.AddTriangle(0, 12, 5);
            vh.AddTriangle(0, 5, 4);
            vh.AddTriangle(0, 4, 7);
            vh.AddTriangle(0, 7, 15);

            vh.AddTriangle(13, 2, 9);
            vh.AddTriangle(9, 10, 2);
            vh.AddTriangle(10, 2, 11);
            vh.AddTriangle(2, 11, 14);
        }
        else
        {
            // Mirror of the points above for a first hole upper-left and a second lower-right. 12
            // sits on the left side at the first's bottom, 13 on the top at the first's right, 14
            // on the right side at the second's top, and 15 on the bottom at the second's left.
            Vector3 leftEdgePoint = new Vector3(bottomLeft.x, pos[2], 0);//1新添加顶点
            Vector3 topEdgePoint = new Vector3(pos[1], topRight.y, 0);//2新添加顶点
            Vector3 rightEdgePoint = new Vector3(topRight.x, pos[7], 0);//3新添加顶点
            Vector3 bottomEdgePoint = new Vector3(pos[4], bottomLeft.y, 0);//4新添加顶点

            vh.AddVert(leftEdgePoint, color, Vector2.zero);
            vh.AddVert(topEdgePoint, color, Vector2.zero);
            vh.AddVert(rightEdgePoint, color, Vector2.zero);
            vh.AddVert(bottomEdgePoint, color, Vector2.zero);

            // With this arrangement the overlap cases compare top edges where the branch above
            // compared bottom edges.
            if (isOverlap)
            {
                // The first hole reaches at least as far left and as high as the second. 16 is the
                // second's left x at the first's bottom y; 17 is the first's right x at the
                // second's top y.
                if (pos[7] <= pos[3] && pos[0] <= pos[4])
                {
                    Vector3 secondLeftFirstBottom = new Vector3(pos[4], pos[2], 0);//5新添加顶点
                    Vector3 firstRightSecondTop = new Vector3(pos[1], pos[7], 0);//6新添加顶点
                    vh.AddVert(secondLeftFirstBottom, color, Vector2.zero);
                    vh.AddVert(firstRightSecondTop, color, Vector2.zero);

                    // The first hole ends at or before the second's right edge.
                    if (pos[1] <= pos[5])
                    {
                        // The first's bottom is no lower than the second's. Otherwise 18 marks the
                        // first's right x at the second's bottom y.
                        if (pos[2] >= pos[6])
                        {
                            vh.AddTriangle(3, 11, 8);
                            vh.AddTriangle(3, 8, 15);
                        }
                        else
                        {
                            Vector3 firstRightSecondBottom = new Vector3(pos[1], pos[6], 0);//8新添加顶点
                            vh.AddVert(firstRightSecondBottom, color, Vector2.zero);

                            vh.AddTriangle(3, 11, 18);
                            vh.AddTriangle(3, 18, 7);
                            vh.AddTriangle(3, 7, 16);
                            vh.AddTriangle(3, 16, 15);
                        }
                        vh.AddTriangle(1, 12, 4);
                        vh.AddTriangle(1, 4, 5);
                        vh.AddTriangle(1, 5, 6);
                        vh.AddTriangle(1, 6, 13);
                        vh.AddTriangle(13, 17, 2);
                        vh.AddTriangle(17, 2, 14);
                        vh.AddTriangle(3, 14, 10);
                        vh.AddTriangle(3, 10, 11);

                        vh.AddTriangle(0, 12, 16);
                        vh.AddTriangle(0, 16, 15);
                    }
                    else
                    {
                        // The first hole passes the second's right edge. When its bottom is no
                        // lower than the second's, 18 is the second's right x at the first's
                        // bottom y.
                        if (pos[2] >= pos[6])
                        {
                            Vector3 secondRightFirstBottom = new Vector3(pos[5], pos[2], 0);//7新添加顶点
                            vh.AddVert(secondRightFirstBottom, color, Vector2.zero);

                            vh.AddTriangle(1, 12, 4);
                            vh.AddTriangle(1, 6, 13);
                            vh.AddTriangle(2, 17, 13);
                            vh.AddTriangle(2, 17, 14);
                            vh.AddTriangle(3, 14, 17);
                            vh.AddTriangle(3, 17, 7);
                            vh.AddTriangle(3, 7, 18);
                            vh.AddTriangle(3, 18, 11);
                            vh.AddTriangle(3, 11, 8);
                            vh.AddTriangle(3, 8, 15);
                            vh.AddTriangle(0, 12, 16);
                            vh.AddTriangle(0, 16, 15);
                        }
                        else
                        {
                            vh.AddTriangle(1, 0, 4);
                            vh.AddTriangle(1, 6, 2);
                            vh.AddTriangle(2, 6, 7);
                            vh.AddTriangle(2, 7, 3);
                            vh.AddTriangle(3, 7, 0);
                            vh.AddTriangle(0, 7, 4);
                        }
                        vh.AddTriangle(1, 4, 5);
                        vh.AddTriangle(1, 5, 6);
                    }
                }
                else if (pos[3] < pos[7] && pos[0] < pos[4])
                {
                    Vector3 secondLeftFirstBottom = new Vector3(pos[4], pos[2], 0);//5新添加顶点
                    Vector3 firstRightSecondTop = new Vector3(pos[1], pos[7], 0);//6新添加顶点
                    Vector3 secondLeftFirstTop = new Vector3(pos[4], pos[3], 0);//7新添加顶点
                    vh.AddVert(secondLeftFirstBottom, color, Vector2.zero);
                    vh.AddVert(firstRightSecondTop, color, Vector2.zero);
                    vh.AddVert(secondLeftFirstTop, color, Vector2.zero);

                    // When the first hole passes the second's right edge, 19 and 20 mark the
                    // second's right x at the first's bottom and top.
                    if (pos[1] < pos[5])
                    {
                        vh.AddTriangle(1, 9, 17);
                        vh.AddTriangle(3, 14, 10);
                        vh.AddTriangle(3, 10, 11);
                    }
                    else
                    {
                        Vector3 secondRightFirstBottom = new Vector3(pos[5], pos[2], 0);//8新添加顶点
                        Vector3 secondRightFirstTop = new Vector3(pos[5], pos[3], 0);//9新添加顶点
                        vh.AddVert(secondRightFirstBottom, color, Vector2.zero);
                        vh.AddVert(secondRightFirstTop, color, Vector2.zero);

                        vh.AddTriangle(1, 9, 10);
                        vh.AddTriangle(1, 10, 17);
                        vh.AddTriangle(17, 20, 10);
                        vh.AddTriangle(17, 20, 6);
                        vh.AddTriangle(3, 14, 17);
                        vh.AddTriangle(3, 17, 6);
                        vh.AddTriangle(3, 6, 7);
                        vh.AddTriangle(3, 7, 19);
                        vh.AddTriangle(3, 19, 11);
                    }
                    vh.AddTriangle(1, 12, 4);
                    vh.AddTriangle(1, 4, 5);
                    vh.AddTriangle(1, 5, 18);
                    vh.AddTriangle(1, 18, 9);

                    vh.AddTriangle(1, 17, 13);
                    vh.AddTriangle(2, 13, 17);
                    vh.AddTriangle(2, 17, 14);

                    vh.AddTriangle(3, 11, 8);
                    vh.AddTriangle(3, 8, 15);

                    vh.AddTriangle(0, 12, 16);
                    vh.AddTriangle(0, 16, 15);
                }
                else if (pos[0] > pos[4] && pos[3] > pos[7])
                {
                    Vector3 secondLeftFirstBottom = new Vector3(pos[4], pos[2], 0);//5新添加顶点
                    Vector3 firstRightSecondTop = new Vector3(pos[1], pos[7], 0);//6新添加顶点
                    Vector3 firstLeftSecondTop = new Vector3(pos[0], pos[7], 0);//8新添加顶点

                    vh.AddVert(secondLeftFirstBottom, color, Vector2.zero);
                    vh.AddVert(firstRightSecondTop, color, Vector2.zero);
                    vh.AddVert(firstLeftSecondTop, color, Vector2.zero);

                    // When the first's bottom is below the second's, 19 and 20 mark the first's
                    // left and right x at the second's bottom y.
                    if (pos[2] < pos[6])
                    {
                        Vector3 firstLeftSecondBottom = new Vector3(pos[0], pos[6], 0);//9新添加顶点
                        Vector3 firstRightSecondBottom = new Vector3(pos[1], pos[6], 0);//8新添加顶点
                        vh.AddVert(firstLeftSecondBottom, color, Vector2.zero);
                        vh.AddVert(firstRightSecondBottom, color, Vector2.zero);

                        vh.AddTriangle(1, 16, 8);
                        vh.AddTriangle(1, 8, 9);
                        vh.AddTriangle(3, 11, 20);
                        vh.AddTriangle(3, 20, 7);
                        vh.AddTriangle(3, 7, 16);
                        vh.AddTriangle(3, 16, 15);
                        vh.AddTriangle(16, 19, 8);
                        vh.AddTriangle(16, 19, 4);
                        vh.AddTriangle(3, 10, 14);


                    }
                    else
                    {
                        vh.AddTriangle(1, 16, 9);
                        vh.AddTriangle(3, 10, 14);
                        vh.AddTriangle(3, 11, 8);
                        vh.AddTriangle(3, 8, 15);
                    }
                    vh.AddTriangle(1, 12, 16);
                    vh.AddTriangle(1, 9, 18);
                    vh.AddTriangle(1, 18, 5);
                    vh.AddTriangle(1, 5, 6);
                    vh.AddTriangle(1, 6, 13);

                    vh.AddTriangle(2, 17, 13);
                    vh.AddTriangle(2, 17, 14);

                    vh.AddTriangle(3, 10, 11);

                    vh.AddTriangle(0, 16, 12);
                    vh.AddTriangle(0, 16, 15);
                }
                else
                {
                    // In the remaining case the first hole starts no further left and no higher
                    // than the second while its centre is no further right or up. With centred
                    // pivots it lies inside the second, so only the frame around 8–11 is filled.
                    vh.AddTriangle(0, 8, 9);
                    vh.AddTriangle(0, 9, 1);
                    vh.AddTriangle(1, 9, 2);
                    vh.AddTriangle(2, 9, 10);
                    vh.AddTriangle(2, 10, 3);
                    vh.AddTriangle(3, 10, 11);
                    vh.AddTriangle(3, 11, 0);
                    vh.AddTriangle(8, 11, 0);
                }
                return;
            }

            // The holes are apart, with the first wholly above and left of the second. Corners 7
            // (first's bottom-right) and 9 (second's top-left) bridge the gap directly.
            if (pos[2] > pos[7] && pos[1] < pos[4])
            {
                vh.AddTriangle(7, 9, 0);
                vh.AddTriangle(0, 12, 7);
                vh.AddTriangle(0, 9, 15);
                vh.AddTriangle(7, 9, 2);
                vh.AddTriangle(7, 13, 2);
                vh.AddTriangle(2, 9, 14);
            }
            else
            {
                // The holes are apart but share an x or y range. 16 and 17 mark where the second's
                // left x meets the first's bottom and where the first's right x meets the second's
                // top.
                Vector3 secondLeftFirstBottom = new Vector3(pos[4], pos[2], 0);//5新添加顶点
                Vector3 firstRightSecondTop = new Vector3(pos[1], pos[7], 0);//6新添加顶点
                vh.AddVert(secondLeftFirstBottom, color, Vector2.zero);
                vh.AddVert(firstRightSecondTop, color, Vector2.zero);

                vh.AddTriangle(0, 16, 12);
                vh.AddTriangle(0, 16, 15);
                vh.AddTriangle(2, 17, 13);
                vh.AddTriangle(2, 17, 14);
                vh.AddTriangle(16, 17, 7);
                vh.AddTriangle(16, 17, 9);
            }
            // Shared by both separate-hole cases: these fill the strips above and left of the
            // first hole, then right of and below the second.
            vh.AddTriangle(1, 5, 4);
            vh.AddTriangle(1, 4, 12);
            vh.AddTriangle(1, 5, 6);
            vh.AddTriangle(1, 6, 13);
            vh.AddTriangle(3, 11, 8);
            vh.AddTriangle(3, 8, 15);
            vh.AddTriangle(3, 11, 10);
            vh.AddTriangle(3, 10, 14);
        }
    }

    /// <summary>
    /// The layout is recomputed before the change check, so any mesh rebuild, whether dirtied here
    /// or elsewhere, sees the current arrangement.
    /// </summary>
    private void Update()
    {
        if (!m_one && !m_two)
        {
            return;
        }

        // Only centres are compared, and ties fall to Right and Up. For example, m_one at (0,0)
        // and m_two at (0,10) give RightDown.
        if (m_one.localPosition.x < m_two.localPosition.x)
        {
            if (m_one.localPosition.y < m_two.localPosition.y)
            {
                m_layout = Layout.LeftDown;
            }
            else
            {
                m_layout = Layout.LeftUp;
            }
        }
        else
        {
            if (m_one.localPosition.y < m_two.localPosition.y)
            {
                m_layout = Layout.RightDown;
            }
            else
            {
                m_layout = Layout.RightUp;
            }
        }

        // Only localPosition and sizeDelta are compared against the cached values.
        if (m_one.localPosition != m_onePos ||
            m_one.sizeDelta != m_oneSize ||
            m_two.localPosition != m_twoPos ||
            m_two.sizeDelta != m_twoSize)
        {
            // Storing the new values before dirtying keeps the next frame from rebuilding again
            // unless something else changes.
            m_onePos = m_one.localPosition;
            m_oneSize = m_one.sizeDelta;
            m_twoPos = m_two.localPosition;
            m_twoSize = m_two.sizeDelta;
            SetVerticesDirty();
        }
    }

    /// <summary>
    /// Overlap test on centre distance: two axis-aligned boxes intersect when, on both axes, their
    /// centres are closer than the sum of their half-extents. rect.xMax and rect.yMax equal half
    /// the width and height only with a centred pivot. Holes of 100×100 at (0,0) and (80,30) give
    /// 80 &lt; 100 and 30 &lt; 100, so the result is true. At (100,0) the test 100 &lt; 100 fails,
    /// so touching edges count as apart.
    /// </summary>
    private void JudgeOverlap()
    {
        tempX = Mathf.Abs(m_one.localPosition.x - m_two.localPosition.x);
        tempY = Mathf.Abs(m_one.localPosition.y - m_two.localPosition.y);

        if (tempX < m_one.rect.xMax + m_two.rect.xMax)
        {
            if (tempY < m_one.rect.yMax + m_two.rect.yMax)
            {
                isOverlap = true;
                return;
            }
        }

        isOverlap = false;
    }

    /// <summary>
    /// The canvas raycaster asks this for each hit. Returning false inside either hole lets pointer
    /// events reach whatever lies behind, while the rest of the overlay still blocks them. sp is a
    /// screen point, converted with eventCamera by RectangleContainsScreenPoint.
    /// </summary>
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        if (RectTransformUtility.RectangleContainsScreenPoint(m_one, sp, eventCamera))
        {
            return false;
        }

        if (RectTransformUtility.RectangleContainsScreenPoint(m_two, sp, eventCamera))
        {
            return false;
        }

        return true;
    }
}
