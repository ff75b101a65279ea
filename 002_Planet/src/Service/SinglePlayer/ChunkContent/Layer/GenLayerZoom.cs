/*
 * Doubles the parent layer's resolution in each direction. Each parent cell becomes a 2x2 block:
 * the top-left cell keeps the cell's value, the two edge cells pick randomly between it and its
 * right or lower neighbour, and the diagonal cell uses SelectModeOrRandom over all four. The
 * bordered result is cropped to the requested window, and Magnify stacks several such layers.
 */
using System;

namespace Planet.Service.Singleplayer.ChunkContent.Layer
{
	public class GenLayerZoom : GenLayer
    {
        public GenLayerZoom(long seed, GenLayer parent) : base(seed)
        {
            Parent = parent;
        }

        public override int[] GetInts(int areaX, int areaY, int areaWidth, int areaHeight)
        {
            // An arithmetic shift floors negative coordinates. For example, areaX = -3 gives xPars
            // = -2 and a crop offset of -3 & 1 = 1, which is world x -4 + 1 = -3.
            int xPars = areaX >> 1;
            int yPars = areaY >> 1;

            // This takes half as many parent cells plus two, one for the odd offset and one for
            // the right and lower neighbours, so a 16-wide request reads 10 parent columns and
            // builds 18 result columns.
            int parentAreaWidth = (areaWidth >> 1) + 2;
            int parentAreaHeight = (areaHeight >> 1) + 2;
            var parentInts = Parent.GetInts(xPars, yPars, parentAreaWidth, parentAreaHeight);

            int resultAreaWidth = ((parentAreaWidth - 1) << 1);
            int resultAreaHeight = ((parentAreaHeight - 1) << 1);
            var resultInts = new int[resultAreaWidth * resultAreaHeight];

            for (int y = 0; y < parentAreaHeight - 1; ++y)
            {
                // Each parent row fills two result rows; resultPos walks the upper row, and the
                // lower row is reached by adding resultAreaWidth.
                int resultPos = (y << 1) * resultAreaWidth;
                int x = 0;
                int parentPrev = parentInts[x + y * parentAreaWidth];
                int parentNext = parentInts[x + (y + 1) * parentAreaWidth];

                for (; x < parentAreaWidth - 1; ++x)
                {
                    // The seed comes from the block's world position (x + xPars) * 2, since +
                    // binds tighter than <<, before SelectRandom draws.
                    InitChunkSeed(x + xPars << 1, y + yPars << 1);
                    int parentNext2 = parentInts[x + 1 + y * parentAreaWidth];
                    int parentDown = parentInts[x + 1 + (y + 1) * parentAreaWidth];
                    resultInts[resultPos] = parentPrev;
                    // Because of the post-increment, this writes below the top-left cell and then
                    // moves resultPos to the right-hand column.
                    resultInts[resultPos++ + resultAreaWidth] = SelectRandom(new[]
                                                                          {
                                                                              parentPrev, parentNext
                                                                          });
                    resultInts[resultPos] = SelectRandom(new[]
                                                    {
                                                      parentPrev, parentNext2
                                                  });

                    // Writes the lower-right cell, and resultPos then moves on to the next block,
                    // 2 columns further.
                    resultInts[resultPos++ + resultAreaWidth] = this.SelectModeOrRandom(parentPrev, parentNext2, parentNext, parentDown);

                    parentPrev = parentNext2;
                    parentNext = parentDown;
                }
            }

            var finalInts = new int[areaWidth * areaHeight];
            for (int final = 0; final < areaHeight; final++)
            {
				// Cuts the requested window out of the result, skipping the first column or row
				// when areaX or areaY is odd.
				Array.Copy(resultInts, (final + (areaY & 1)) * resultAreaWidth + (areaX & 1), finalInts, final * areaWidth, areaWidth);
            }

            return finalInts;
        }

        /// <summary>
        /// Wraps the layer in magnifyCount zoom layers seeded seed + i, scaling it by
        /// 2^magnifyCount; a count of 0 or less returns the layer unchanged.
        /// </summary>
        public static GenLayer Magnify(long seed, GenLayer layer, int magnifyCount)
        {
            GenLayer prevLayer = layer;

            for (int i = 0; i < magnifyCount; ++i)
            {
                prevLayer = new GenLayerZoom(seed + i, prevLayer);
            }

            return prevLayer;
        }
	}
}
