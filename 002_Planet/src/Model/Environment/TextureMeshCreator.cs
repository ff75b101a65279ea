/*
 * Turns the alpha of a texture, or of a normalized rect within it, into mesh data on the XZ plane.
 * Pixels above the alpha threshold form a byte mask, which BuildPlane merges into rectangles. The
 * thick overloads then have ReflectPlane add a raised, reversed copy and BuildOutline add side
 * walls on every filled-to-empty edge. GetMeshData sets _activeAtlas when each public call starts,
 * and the call clears it before returning, so every helper appends indices to that atlas's list;
 * one call must finish before another starts on the same instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Environment
{
    public class TextureMeshCreator : ITextureMeshCreator
    {
        /// <summary>
        /// A pixel counts as filled only when its alpha is strictly greater than this, so an alpha
        /// of exactly 0.5 is empty.
        /// </summary>
        private const float AlphaThreshold = 0.5f; 
        private readonly IAtlas _defaultAtlas;
        private readonly IMeshDataFactory _meshDataFactory;
        /// <summary>
        /// Two triangles over quad corners 0 to 3, (2,1,0) then (3,2,0), sharing the 2-0 diagonal.
        /// Their order sets the winding that FlipFaces and the outline swaps reverse.
        /// </summary>
        private readonly int[] _quadIndices = new[] {2, 1, 0, 3, 2, 0};
        private IAtlas _activeAtlas;

        public TextureMeshCreator(IMeshDataFactory meshDataFactory)
        {
            _meshDataFactory = meshDataFactory;
            // GetMeshData uses this whenever a call passes no atlas.
            _defaultAtlas = new Atlas.Atlas(AtlasType.None, new[] {new Material(Shader.Find("Unlit/Texture"))});
        }
        public IMeshData TextureToMeshData(Texture2D texture, IAtlas atlas = null)
        {
            return TextureToMeshData(texture, new Rect(0, 0, 1, 1), atlas);
        }

        /// <summary>
        /// Rect is in normalized texture coordinates. For example, a width of 0.5 on a 64 pixel
        /// wide texture covers 32 columns, and the UVs span half the texture.
        /// </summary>
        public IMeshData TextureToMeshData(Texture2D texture, Rect rect, IAtlas atlas = null)
        {
            IMeshData meshData = GetMeshData(atlas);

            byte[] mask = GetMask(texture, rect);
            int texWidth = MathU.FloorToInt(rect.width * texture.width);
            int texHeight = MathU.FloorToInt(rect.height * texture.height);

            BuildPlane(meshData, mask, texWidth, texHeight, rect);

            _activeAtlas = null;
            return meshData;
        }

        public IMeshData TextureToMeshData(Texture2D texture, float thickness, bool outlineReuseVerts, IAtlas atlas = null)
        {
            return TextureToMeshData(texture, new Rect(0, 0, 1, 1), thickness, outlineReuseVerts, atlas);
        }

        /// <summary>
        /// The mask copy is taken before BuildPlane, which zeroes cells as it consumes them, so
        /// BuildOutline still sees the full shape.
        /// </summary>
        public IMeshData TextureToMeshData(Texture2D texture, Rect rect, float thickness, bool outlineReuseVerts, IAtlas atlas = null)
        {
            IMeshData meshData = GetMeshData(atlas);

            byte[] mask = GetMask(texture, rect);
            var maskOutline = new byte[mask.Length];
            Array.Copy(mask, maskOutline, mask.Length);

            int texWidth = MathU.FloorToInt(rect.width * texture.width);
            int texHeight = MathU.FloorToInt(rect.height * texture.height);
            // One fifth of a texel at the larger dimension, for example 0.2 / 64 = 0.003125 for a
            // 64 pixel texture. Outline UVs are nudged by this amount toward the filled pixel of
            // each edge.
            float uvOffset = 1f / MathU.Max(texture.width, texture.height) * 0.2f;
            Dictionary<Vector2i, int> planeVertices = BuildPlane(meshData, mask, texWidth, texHeight, rect);
            // Plane vertex count before reflection. The raised copy of vertex k lands at k plus
            // this count, which BuildOutline relies on when it reuses vertices.
            int planeVerticesCount = meshData.Vertices.Count;

            // This must run before BuildOutline, whose reused-vertex path indexes into the raised
            // copy.
            ReflectPlane(meshData, thickness);
            BuildOutline(meshData, maskOutline, new Vector2i(texWidth, texHeight), planeVerticesCount, planeVertices, thickness, outlineReuseVerts, uvOffset);

            _activeAtlas = null;
            return meshData;
        }

        private void AddFace(IMeshData meshData, Vector2i[] quadVertices, IList<Vector2> uvs, Dictionary<Vector2i, int> cachedVertices)
        {
            // New corners start at the current vertex count; AddVertices remaps cached corners to
            // their existing index.
            int shift = meshData.Vertices.Count;
            var vertexIndexMap = new[] {0, 1, 2, 3};
            for (int i = 0; i < vertexIndexMap.Length; i++)
            {
                vertexIndexMap[i] += shift;
            }

            AddVertices(meshData, vertexIndexMap, quadVertices, uvs, cachedVertices);

            List<int> indices = meshData.GetIndices(_activeAtlas);
            for (int i = 0; i < _quadIndices.Length; i++)
            {
                indices.Add(vertexIndexMap[_quadIndices[i]]);
            }
        }

        private static void AddVertices(IMeshData meshData, int[] vertexIndexMap, Vector2i[] quadVertices, IList<Vector2> quadUV, Dictionary<Vector2i, int> cachedVertices)
        {
            // This drops by one for each cached corner so that new corners still get consecutive
            // indices. For example, with 10 vertices and corners 0 and 1 cached, corners 2 and 3
            // get 12 - 2 = 10 and 13 - 2 = 11.
            int cachedIndex = 0;
            for (int i = 0; i < quadVertices.Length; i++)
            {
                Vector2i v = quadVertices[i];

                int index;
                if (cachedVertices.TryGetValue(v, out index))
                {
                    vertexIndexMap[i] = index;
                    cachedIndex--;
                }
                else
                {
                    vertexIndexMap[i] += cachedIndex;
                    index = vertexIndexMap[i];
                    cachedVertices.Add(v, index);
                    // The mask column maps to X and the mask row to Z, all at Y = 0; ReflectPlane
                    // and BuildOutline add the raised vertices along Y.
                    meshData.Vertices.Add(new Vector3(v.X, 0, v.Z));
                    meshData.Uv.Add(quadUV[i]);
                }
            }
        }

        /// <summary>
        /// Adds side walls along every edge between a filled and an empty cell, first across
        /// columns and then across rows, merging each run of equal edges into one quad. With
        /// useCachedVerts it links plane vertices to their raised copies. Otherwise it adds four
        /// new vertices per wall, with UVs copied from the plane vertices at the run's ends.
        /// </summary>
        private void BuildOutline(IMeshData meshData, byte[] texMask, Vector2i texSize, int planeVerticesCount,
            Dictionary<Vector2i, int> cachedVertices, float thickness, bool useCachedVerts, float uvOffset)
        {
                var texWidth = texSize.X;
                var texHeight = texSize.Z;
                var texSizeArray = new[] { texWidth, texHeight };
                var quadVertices = new[] { 0, 1, 2, 3 };
                var worldCoordinates = new Vector3[4];
                List<int> triangles = meshData.GetIndices(_activeAtlas);

                for (int dimension = 0; dimension < 2; dimension++)
                {
                    int d1 = (dimension + 1) % 2;
                    int widthD = texSizeArray[dimension];
                    int widthD1 = texSizeArray[d1];

                    var pixel = new int[2];
                    var nearPixelDir = new int[2];
                    // One slot longer than the scan line. The last slot is never written and stays
                    // 0, which stops the run scan at the end of the line.
                    var maskValues = new int[widthD1 + 1];
                    nearPixelDir[dimension] = 1;

                    var nearPixelDirVect = new Vector2i(nearPixelDir[0], nearPixelDir[1]);
                    // Starting at -1 compares an empty, out-of-range line against the first one,
                    // so the border at coordinate 0 is found. The last line is likewise compared
                    // with an empty one beyond the end.
                    pixel[dimension] = -1;
                    while (pixel[dimension] < widthD)
                    {
                        int n = 0;
                        pixel[d1] = 0;
                        while (pixel[d1] < widthD1)
                        {
                            // get the mask value at this (x,y) position
                            maskValues[n] = GetMaskValue(texMask, texWidth, texHeight, new Vector2i(pixel[0], pixel[1]), nearPixelDirVect);
                            pixel[d1]++;
                            n++;
                        }

                        // This is now the coordinate of the edge between the two compared lines,
                        // which becomes the wall's position.
                        pixel[dimension]++;

                        int i = 0;
                        while (i < widthD1)
                        {
                            int maskValue = maskValues[i];

                            // if there's no face currently, continue on
                            if (maskValue == 0)
                            {
                                ++i;
                                continue;
                            }


                            // scan along the current row to find how many consecutive
                            // faces of the same direction there are
                            int w;
                            for (w = 1; maskValues[i + w] == maskValue && i + w < widthD1; w++)
                            {

                            }


                            // create a quad for this face
                            var quadSize = new int[2];
                            pixel[d1] = i;
                            quadSize[d1] = w;

                            // The run is a segment on the edge line from firstVertex to vertex, of
                            // length w along d1. For example, an edge at x = 3 covering rows 1 to
                            // 3 gives (3,1) to (3,4).
                            var vertex = new Vector2i(pixel[0] + quadSize[0], pixel[1] + quadSize[1]);
                            var firstVertex = new Vector2i(pixel[0], pixel[1]);

                            if (useCachedVerts)
                            {
                                // Both ends must already be plane vertices in cachedVertices, or
                                // the dictionary indexer throws. Corners 1 and 2 are their raised
                                // copies from ReflectPlane.
                                quadVertices[0] = cachedVertices[vertex];
                                quadVertices[3] = cachedVertices[firstVertex];

                                quadVertices[1] = quadVertices[0] + planeVerticesCount;
                                quadVertices[2] = quadVertices[3] + planeVerticesCount;
                            }
                            else
                            {
                                for (int k = 0; k < quadVertices.Length; k++)
                                {
                                    quadVertices[k] = k + meshData.Vertices.Count;
                                }

                                worldCoordinates[0] = new Vector3(vertex.X, 0, vertex.Z);
                                worldCoordinates[3] = new Vector3(firstVertex.X, 0, firstVertex.Z);

                                worldCoordinates[1] = worldCoordinates[0] + Vector3.up * thickness;
                                worldCoordinates[2] = worldCoordinates[3] + Vector3.up * thickness;

                                meshData.Vertices.AddRange(worldCoordinates);
                                // The shift points toward the filled side: for +1 the neighbour
                                // across the edge is filled, and for -1 the current pixel is.
                                var shiftVec = (Vector2) nearPixelDirVect*(maskValue > 0 ? uvOffset : -uvOffset);
                                meshData.Uv.Add(meshData.Uv[cachedVertices[vertex]]+ shiftVec);
                                meshData.Uv.Add(meshData.Uv[cachedVertices[vertex]]+ shiftVec);
                                meshData.Uv.Add(meshData.Uv[cachedVertices[firstVertex]]+ shiftVec);
                                meshData.Uv.Add(meshData.Uv[cachedVertices[firstVertex]]+ shiftVec);
                            }


                            // flip the vertices to fix the winding order
                            if (dimension != 0)
                            {
                                // Swapping corners 0 and 2 reverses both triangles. The edge sign
                                // decides whether to swap, and it is inverted in the row pass
                                // because there the run lies along the other axis.
                                maskValue = -maskValue;
                            }

                            if (maskValue > 0)
                            {
                                SwapElementsByIndex(quadVertices, 0, 2);
                            }


                            for (int j = 0; j < _quadIndices.Length; j++)
                            {
                                triangles.Add(quadVertices[_quadIndices[j]]);
                            }



                            for (int l = 0; l < w; l++)
                            {
                                maskValues[l] = 0;
                            }


                            // increment counters
                            i += w;
                        }
                    }
                }
        }

        /// <summary>
        /// Greedy rectangle merge, row by row. From each filled cell it extends right while cells
        /// stay filled, then up while every cell of that width in the next row is filled. It then
        /// emits one quad and zeroes the covered cells; a fully filled 3 by 2 mask becomes a single
        /// quad from (0,0) to (3,2). Returns each corner's vertex index for the outline pass.
        /// </summary>
        private Dictionary<Vector2i, int> BuildPlane(IMeshData meshData, byte[] mask, int texWidth, int texHeight, Rect uvRect)
        {
            var cachedVertices = new Dictionary<Vector2i, int>();
            var quadVertices = new Vector2i[4];
            var uv = new List<Vector2>(4);
            for (int y = 0, i = 0; y < texHeight; y++)
            {
                for (int x = 0; x < texWidth;)
                {
                    // Skip empty space
                    if (mask[i] == 0)
                    {
                        x++;
                        i++;
                        continue;
                    }

                    int width;
                    // Width of mesh plane
                    for (width = 1; mask[i + width] != 0 && x + width < texWidth; width++)
                    {

                    }

                    bool containsWall = false;
                    // Height of mesh plane
                    int height;
                    for (height = 1; y + height < texHeight; height++)
                    {
                        for (int k = 0; k < width; k++)
                        {
                            if (mask[i + k + height * texWidth] == 0)
                            {
                                containsWall = true;
                                break;
                            }
                        }

                        if (containsWall)
                            break;
                    }


                    quadVertices[0] = new Vector2i(x, y);
                    quadVertices[1] = new Vector2i(x, y + height);
                    quadVertices[2] = new Vector2i(x + width, y + height);
                    quadVertices[3] = new Vector2i(x + width, y);

                    // Sub-rect of the source rect that matches this quad. For example, x = 8 of
                    // texWidth 32 with a source width of 0.5 starts 0.125 to the right of the
                    // source's left edge.
                    var currentUvRect = new Rect() {min = uvRect.min};
                    currentUvRect.min += new Vector2((float) x / texWidth * uvRect.width, (float) y / texHeight * uvRect.height);
                    currentUvRect.size = new Vector2((float) width / texWidth * uvRect.width, (float) height / texHeight * uvRect.height);
                    uv.Clear();
                    // BuildUtils fills the four corner UVs, which are reversed here before AddFace
                    // pairs them with quadVertices by index.
                    BuildUtils.AddFaceUV(currentUvRect, uv);
                    uv.Reverse();
                    AddFace(meshData, quadVertices, uv, cachedVertices);


                    // Zeroing the consumed cells stops later rows from covering them again, which
                    // is why the thick overload hands BuildOutline a copy.
                    for (int l = 0; l < height; l++)
                    {
                        for (int k = 0; k < width; k++)
                        {
                            mask[i + k + l * texWidth] = 0;
                        }
                    }

                    x += width;
                    i += width;
                }
            }


            return cachedVertices;
        }

        /// <summary>
        /// Reverses each triangle from startIndex onward, in groups of six: (a,b,c) becomes (c,b,a)
        /// and (d,e,f) becomes (d,f,e). Indices before startIndex are left unchanged.
        /// </summary>
        private void FlipFaces(IMeshData meshData, int startIndex = 0)
        {
            List<int> indices = meshData.GetIndices(_activeAtlas);
            for (int i = startIndex; i < indices.Count - 5; i += 6)
            {
                SwapElementsByIndex(indices, i ,i + 2);
                SwapElementsByIndex(indices,i+ 4,i + 5);
            }
            
        }

        /// <summary>
        /// Reads the pixels of rect row by row from its lower-left pixel, one byte per pixel with a
        /// row stride of width. The array has (width + 1) * (height + 1) cells, so cells after the
        /// last pixel stay 0 and reads just past the final row see empty cells.
        /// </summary>
        private static byte[] GetMask(Texture2D texture, Rect rect)
        {
            int x = MathU.FloorToInt(rect.x * texture.width);
            int y = MathU.FloorToInt(rect.y * texture.height);
            int width = MathU.FloorToInt(rect.width * texture.width);
            int height = MathU.FloorToInt(rect.height * texture.height);

            Color[] colors = texture.GetPixels(x, y, width, height);
            var mask = new byte[(width + 1) * (height + 1)];
            for (int i = 0; i < colors.Length; i++)
            {
                mask[i] = (byte) (colors[i].a > AlphaThreshold ? 1 : 0);
            }

            return mask;
        }

        /// <summary>
        /// Sign of the edge between pixel and pixel + nearDir. Cells outside the mask count as
        /// empty, so the image border yields edges too.
        /// </summary>
        private static int GetMaskValue(byte[] mask, int width, int height, Vector2i pixel, Vector2i nearDir)
        {
            Vector2i pixelNear = pixel + nearDir;
            bool pixelVal = IsMaskContain(mask, width, height, pixel);
            bool pixelNearVal = IsMaskContain(mask, width, height, pixelNear);

            // The mask values at pixelPos and pixelPos + nearDir are compared
            // to determine if PlaneFace is visible.  If both are the same
            // value then no face is visible because either the adjacent PlaneFace
            // is completely full or otherwise hidden. 
            if (pixelVal && pixelNearVal)
            {
                return 0;

            }

            // Otherwise if only pixelPos is true then the Face is visible
            if (pixelVal && !pixelNearVal)
            {
                return -1;
            }
            if (!pixelVal && pixelNearVal)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Uses the default atlas when the argument is null and stores the result as the active
        /// atlas. Mesh data comes from the factory when there is one, otherwise from a new
        /// MeshData.
        /// </summary>
        private IMeshData GetMeshData(IAtlas atlas = null)
        {
            _activeAtlas = atlas == null ? _defaultAtlas : atlas;

            IMeshData meshData = _meshDataFactory == null ? new MeshData() : _meshDataFactory.Create(1000);
            meshData.Initialize(1000, 0);

            return meshData;
        }

        /// <summary>
        /// Bounds are checked first, so points outside width by height count as empty without the
        /// array being read.
        /// </summary>
        private static bool IsMaskContain(byte[] mask, int width, int height, Vector2i point)
        {
            if (point.X < 0 || point.X >= width)
                return false;
            if (point.Z < 0 || point.Z >= height)
                return false;
            if (mask[point.X + point.Z * width] == 0)
                return false;
            return true;
        }

        /// <summary>
        /// Appends a raised copy of every current vertex with the same UV, and a copy of every
        /// index shifted by the old vertex count. It then flips only the copied triangles so the
        /// two layers face opposite ways.
        /// </summary>
        private void ReflectPlane(IMeshData meshData, float thickness)
        {
            int vertexCount = meshData.Vertices.Count;
            
            List<int> indices = meshData.GetIndices(_activeAtlas);
            var trianglesCount = indices.Count;

            for (int i = 0; i < vertexCount; i++)
            {
                meshData.Vertices.Add(meshData.Vertices[i] + Vector3.up * thickness);
                meshData.Uv.Add(meshData.Uv[i]);
            }
            for (int i = 0; i < trianglesCount; i++)
            {
                indices.Add(indices[i] + vertexCount);
            }

            FlipFaces(meshData, trianglesCount);
        }

        /// <summary>
        /// Uses the non-generic IList so it works on both the int[] quad corners and the
        /// List&lt;int&gt; indices, boxing each swapped value.
        /// </summary>
        private static void SwapElementsByIndex(IList list, int a, int b)
        {
            object swap = list[a];
            list[a] = list[b];
            list[b] = swap;
        }
    }
}
