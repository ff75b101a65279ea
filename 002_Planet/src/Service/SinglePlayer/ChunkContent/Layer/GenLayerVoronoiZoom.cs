/*
 * Enlarges the parent layer's grid fourfold in each direction by jittered nearest-point
 * assignment. Each parent cell becomes a 4x4 block, and each of its four corners gets a randomly
 * displaced point, seeded from that corner's world coordinates. Every sub-cell takes the value
 * belonging to the nearest point. The enlarged grid includes a border, and the requested window is
 * cut out of it at the end.
 */
using System;

namespace Planet.Service.Singleplayer.ChunkContent.Layer
{
	public class GenLayerVoronoiZoom : GenLayer
    {
        public GenLayerVoronoiZoom(long seed, GenLayer parent) : base(seed)
        {
			Parent = parent;
        }

        public override int[] GetInts(int areaX, int areaY, int areaWidth, int areaHeight)
        {
            // Because of this shift, output column 0 corresponds to world x areaX - 2 on the
            // fourfold grid, and the final copy starts from this shifted coordinate.
            areaX -= 2;
            areaY -= 2;

            // An arithmetic shift floors negative coordinates. For example, areaX = 0 becomes -2,
            // giving xPars = -1 and later a crop offset of -2 & 3 = 2, which is world x -4 + 2 =
            // -2.
            int xPars = areaX >> 2;
            int yPars = areaY >> 2;

            // Each parent cell covers 4 output cells; the +2 adds one cell for the partial block
            // left by the offset and one for the right and lower neighbours that the corners read.
            // A 16-wide request asks the parent for 6 cells.
            int parentAreaWidth = (areaWidth >> 2) + 2;
            int parentAreaHeight = (areaHeight >> 2) + 2;
            var parentInts = Parent.GetInts(xPars, yPars, parentAreaWidth, parentAreaHeight);

            // There is one block per parent cell except the last, which serves only as a
            // neighbour, so 6 parent columns give 20 result columns.
            int resultAreaWidth = ((parentAreaWidth - 1) << 2);
            int resultAreaHeight = ((parentAreaHeight - 1) << 2);
            var resultInts = new int[resultAreaWidth * resultAreaHeight];

            for (int y = 0; y < parentAreaHeight - 1; ++y)
            {
                int x = 0;
                // parentPrev and parentNext hold the current cell's top-left and bottom-left
                // values and slide right at the end of each step.
                int parentPrev = parentInts[x + y * parentAreaWidth];
                int parentNext = parentInts[x + (y + 1) * parentAreaWidth];

                for (; x < parentAreaWidth - 1; ++x)
                {
                    // Addition binds tighter than <<, so this passes the corner's world position
                    // (x + xPars) * 4 rather than the loop index.
                    InitChunkSeed(x + xPars << 2, y + yPars << 2);
                    // NextInt(1024) / 1024 - 0.5 lies in [-0.5, 0.5), and multiplying by 3.6 gives
                    // a displacement in [-1.8, 1.8), so the top-left point stays within 1.8
                    // sub-cells of (0, 0).
                    float parentVoronoi1 = ((float)this.NextInt(1024) / 1024.0F - 0.5F) * 3.6F;
                    float parentVoronoi2 = ((float)this.NextInt(1024) / 1024.0F - 0.5F) * 3.6F;

                    InitChunkSeed(x + xPars + 1 << 2, y + yPars << 2);
                    // The +4.0 moves the point to the neighbouring corner: right-hand points sit
                    // near x = 4 and bottom points near y = 4, in the current block's sub-cell
                    // coordinates.
                    float parentVoronoi3 = ((float)this.NextInt(1024) / 1024.0F - 0.5F) * 3.6F + 4.0F;
                    float parentVoronoi4 = ((float)this.NextInt(1024) / 1024.0F - 0.5F) * 3.6F;

                    InitChunkSeed(x + xPars << 2, y + yPars + 1 << 2);
                    float parentVoronoi5 = ((float)this.NextInt(1024) / 1024.0F - 0.5F) * 3.6F;
                    float parentVoronoi6 = ((float)this.NextInt(1024) / 1024.0F - 0.5F) * 3.6F + 4.0F;

					InitChunkSeed(x + xPars + 1 << 2, y + yPars + 1 << 2);
                    float parentVoronoi7 = ((float)this.NextInt(1024) / 1024.0F - 0.5F) * 3.6F + 4.0F;
                    float parentVoronoi8 = ((float)this.NextInt(1024) / 1024.0F - 0.5F) * 3.6F + 4.0F;

					{
                        int parentNext2 = (x + 1 + y * parentAreaWidth);
                        // Only the low 8 bits of the right and lower-right parent values are used.
                        int parentNext3 = parentInts[parentNext2] & 255;
                        int parentDown = (parentInts[parentNext2 + parentAreaWidth] & 255);
						
                        for (int subY = 0; subY < 4; ++subY)
                        {
                            int subPos = ((y << 2) + subY) * resultAreaWidth + (x << 2);
							
                            for (int subX = 0; subX < 4; ++subX)
                            {
                                // These are squared distances from sub-cell (subX, subY) to the
                                // four corner points; comparing them needs no square root.
                                float voronoi1 = (subY - parentVoronoi2) * (subY - parentVoronoi2) + (subX - parentVoronoi1) * (subX - parentVoronoi1);
                                float voronoi2 = (subY - parentVoronoi4) * (subY - parentVoronoi4) + (subX - parentVoronoi3) * (subX - parentVoronoi3);
                                float voronoi3 = (subY - parentVoronoi6) * (subY - parentVoronoi6) + (subX - parentVoronoi5) * (subX - parentVoronoi5);
                                float voronoi4 = (subY - parentVoronoi8) * (subY - parentVoronoi8) + (subX - parentVoronoi7) * (subX - parentVoronoi7);
                                // Strict comparisons mean a tie for nearest falls through to the
                                // lower-right value. For example, with zero jitter, sub-cell (1,
                                // 1) is at distance 2 from (0, 0), against 10 from (4, 0) and (0,
                                // 4), so it takes the top-left value.
                                if (voronoi1 < voronoi2 && voronoi1 < voronoi3 && voronoi1 < voronoi4)
                                    resultInts[subPos++] = parentPrev;
                                else if (voronoi2 < voronoi1 && voronoi2 < voronoi3 && voronoi2 < voronoi4)
                                    resultInts[subPos++] = parentNext3;
                                else if (voronoi3 < voronoi1 && voronoi3 < voronoi2 && voronoi3 < voronoi4)
                                    resultInts[subPos++] = parentNext;
                                else
                                    resultInts[subPos++] = parentDown;
                            }
                        }

                        // The right column becomes the next cell's left column.
                        parentPrev = parentNext3;
                        parentNext = parentDown;
                    }
                }
            }

            var finalInts = new int[areaWidth * areaHeight];
            for (int finalY = 0; finalY < areaHeight; ++finalY)
            {
				// Copies each requested row out of the bordered grid, starting at offset (areaX &
				// 3, areaY & 3) inside the first block.
				Array.Copy(resultInts, (finalY + (areaY & 3)) * resultAreaWidth + (areaX & 3), finalInts, finalY * areaWidth, areaWidth);
            }

            return finalInts;
        }
    }
}
