using System.Collections.Generic;
using UnityEngine;

namespace Planet.Model.Map
{
    /// <summary>
    /// Appends one quad at a time to mesh buffers. A quad's four vertices run bottom-left,
    /// top-left, top-right, bottom-right as seen from the side it faces.
    /// </summary>
    public static class BuildUtils
    {
        /// <summary>
        /// The two triangles of a quad whose first vertex has the given index, wound clockwise as
        /// seen from its front.
        /// </summary>
        private static readonly int[] QuadIndices = {2, 1, 0, 3, 2, 0};

        public static void AddFaceIndices(int firstVertex, List<int> indices)
        {
            for (int i = 0; i < QuadIndices.Length; i++)
            {
                indices.Add(firstVertex + QuadIndices[i]);
            }
        }

        /// <summary>
        /// The texture rect's corners in the order of the quad's vertices.
        /// </summary>
        public static void AddFaceUV(Rect rect, List<Vector2> uv)
        {
            uv.Add(new Vector2(rect.xMin, rect.yMin));
            uv.Add(new Vector2(rect.xMin, rect.yMax));
            uv.Add(new Vector2(rect.xMax, rect.yMax));
            uv.Add(new Vector2(rect.xMax, rect.yMin));
        }

        public static void AddVertices(List<Vector3> target, IList<Vector3> vertices, Vector3 offset)
        {
            for (int i = 0; i < vertices.Count; i++)
            {
                target.Add(vertices[i] + offset);
            }
        }
    }
}
