// Stand-in for Unity's UI module (not Unity's code): graphics, their meshes and the UI components
// that the game's code uses.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>
        /// For a screen-space overlay canvas (no camera): whether the point lies in the rect placed
        /// at the transform's world position.
        /// </summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector3 p = rect.position;
            Rect r = rect.rect;
            return screenPoint.x >= p.x + r.xMin && screenPoint.x <= p.x + r.xMax
                && screenPoint.y >= p.y + r.yMin && screenPoint.y <= p.y + r.yMax;
        }
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color color;
        public Vector2 uv0;
    }
}

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        public readonly List<UIVertex> vertices = new List<UIVertex>();
        public readonly List<int> indices = new List<int>();

        public void AddVert(Vector3 position, Color color, Vector2 uv0)
        {
            vertices.Add(new UIVertex { position = position, color = color, uv0 = uv0 });
        }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            indices.Add(idx0);
            indices.Add(idx1);
            indices.Add(idx2);
        }

        public void Clear()
        {
            vertices.Clear();
            indices.Clear();
        }

        /// <summary>The triangles' vertices, three a triangle, in index order.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in indices)
            {
                stream.Add(vertices[i]);
            }
        }
    }

    public class Graphic : MonoBehaviour
    {
        internal bool dirty = true;

        public Color color = Color.white;

        /// <summary>The mesh built on the last frame that rebuilt this graphic.</summary>
        public VertexHelper mesh { get; private set; }

        public RectTransform rectTransform { get { return transform as RectTransform; } }

        protected bool useLegacyMeshGeneration { get; set; }

        protected virtual void Awake()
        {
        }

        public void SetVerticesDirty() { dirty = true; }

        /// <summary>
        /// The rect as one quad: corners bottom-left, top-left, top-right, bottom-right, and the
        /// triangles (0, 1, 2) and (2, 3, 0).
        /// </summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = rectTransform.rect;
            vh.Clear();
            vh.AddVert(new Vector3(r.xMin, r.yMin, 0), color, Vector2.zero);
            vh.AddVert(new Vector3(r.xMin, r.yMax, 0), color, Vector2.zero);
            vh.AddVert(new Vector3(r.xMax, r.yMax, 0), color, Vector2.zero);
            vh.AddVert(new Vector3(r.xMax, r.yMin, 0), color, Vector2.zero);
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }

        internal void Rebuild()
        {
            VertexHelper vh = new VertexHelper();
            OnPopulateMesh(vh);
            mesh = vh;
            dirty = false;
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }
}
