/*
 * Carves long, narrow trenches into one chunk's block array. RecursiveGenerate is called with a
 * source chunk's coordinates and a shared Random. In about one call in fifty it picks a start
 * point inside that source chunk and gives GenerateRavine a fresh seed. GenerateRavine walks a
 * wandering path one unit per step and clears an ellipsoid around each step wherever it overlaps
 * the target chunk (originChunkX, originChunkZ). Steps that do not overlap the target chunk only
 * advance the path.
 */
namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    using Model.Map.Block;
    using Biome;
    using Model.Map;
    using System;
    using UnityEngine;

    public class MapGenRavine : MapGenBase
    {
        public MapGenRavine(IBlockDataFactory blockDataFactory, IBiomeLibrary biomeLibrary, int worldHeight)
            : base(blockDataFactory, biomeLibrary, worldHeight)
        {
        }

        /// <summary>
        /// Walks from step to maxSteps starting at world position (x, y, z), turning yaw and pitch
        /// a little each step, and clears cells of chunk inside a per-step ellipsoid. A step of -1
        /// starts at the midpoint and stops after the first carve. A maxSteps of 0 or less picks a
        /// random length. heightRatio stretches the vertical radius; RecursiveGenerate passes 3.
        /// </summary>
        protected void GenerateRavine(int seed, int chunkX, int chunkZ, ChunkContent chunk, double x, double y, double z, float width, float yaw, float pitch, int step, int maxSteps, double heightRatio)
        {
            // Per-layer horizontal scale, indexed by y. Only the first WorldHeight entries are
            // filled, so WorldHeight must not exceed 1024.
            var widthFactors = new float[1024];
            var random = new System.Random(seed);
            // World-space centre of the target chunk; for example chunkX 3 gives 3 * 16 + 8 = 56.
            // It is used for the distance cut-off and the overlap test.
            double centerX = chunkX * 16 + 8;
            double centerZ = chunkZ * 16 + 8;
            var yawChange = 0.0F;
            var pitchChange = 0f;

            if (maxSteps <= 0)
            {
                // range comes from the base class. With range 8, maxLength is 112, and
                // random.Next(28) trims it to a length between 85 and 112.
                var maxLength = range * 16 - 16;
                maxSteps = maxLength - random.Next(maxLength / 4);
            }

            var singlePass = false;

            // A step of -1 means a single pass: begin halfway, where the sine-based radius peaks,
            // and stop after the first carve.
            if (step == -1)
            {
                step = maxSteps / 2;
                singlePass = true;
            }

            var widthFactor = 1f;

            // A new factor is drawn on layer 0 and on roughly one layer in three; other layers
            // reuse the previous factor. Draws of 0.5 and 0.5 give 1.25, which is stored squared
            // as 1.5625.
            for (var level = 0; level < WorldHeight; ++level)
            {
                if (level == 0 || random.Next(3) == 0)
                {
                    widthFactor = 1f + (NextFloat(random) * NextFloat(random) * 1f);
                }

                widthFactors[level] = widthFactor * widthFactor;
            }

            for (; step < maxSteps; ++step)
            {
                // The radius follows a sine over the whole path: 1.5 at both ends and 1.5 + width
                // at the midpoint. For example, width 4 gives 5.5 horizontally and 16.5 vertically
                // with heightRatio 3. Each radius is then multiplied by 0.75 + 0.25 * draw, so a
                // draw of 0.5 gives 0.875.
                var radiusH = 1.5D + (double)(MathU.Sin((float)step * (float)Math.PI / (float)maxSteps) * width * 1f);
                var radiusV = radiusH * heightRatio;
                radiusH *= (double)NextFloat(random) * 0.25D + 0.75D;
                radiusV *= (double)NextFloat(random) * 0.25D + 0.75D;
                var pitchCos = MathU.Cos(pitch);
                var pitchSin = MathU.Sin(pitch);
                // Move one unit along the current heading. Pitch decays by 0.7 each step, so the
                // path flattens out. The turn rates are damped and then nudged by random amounts,
                // with yaw getting twice the pitch jitter.
                x += (double)(MathU.Cos(yaw) * pitchCos);
                y += pitchSin;
                z += (double)(MathU.Sin(yaw) * pitchCos);
                pitch *= 0.7F;
                pitch += pitchChange * 0.05F;
                yaw += yawChange * 0.05F;
                pitchChange *= 0.8F;
                yawChange *= 0.5F;
                pitchChange += (NextFloat(random) - NextFloat(random)) * NextFloat(random) * 2.0F;
                yawChange += (NextFloat(random) - NextFloat(random)) * NextFloat(random) * 4.0F;

                // Outside single-pass mode, one step in four does no carving, although the path
                // has still moved.
                if (singlePass || random.Next(4) != 0)
                {
                    var distX = x - centerX;
                    var distZ = z - centerZ;
                    // Stop the whole walk early by comparing horizontal distance squared minus
                    // remaining steps squared against (width + 18) squared. Each step moves at
                    // most one unit horizontally. For width 4, the limit is 22 squared.
                    double remaining = maxSteps - step;
                    double maxDist = width + 2.0F + 16.0F;

                    if (distX * distX + distZ * distZ - remaining * remaining > maxDist * maxDist)
                    {
                        return;
                    }

                    // Carve only when the step centre lies within 16 + 2 * radiusH of the chunk
                    // centre on both x and z.
                    if (x >= centerX - 16.0D - radiusH * 2.0D && z >= centerZ - 16.0D - radiusH * 2.0D && x <= centerX + 16.0D + radiusH * 2.0D && z <= centerZ + 16.0D + radiusH * 2.0D)
                    {
                        // Convert the bounding box to chunk-local coordinates with one cell of
                        // margin. Then clamp x and z to 0..16, where the upper bound is exclusive,
                        // and clamp y to 1..WorldHeight - 8. Example: chunkX 3, x 60 and radiusH
                        // 5.5 give minX = floor(54.5) - 48 - 1 = 5 and maxX = floor(65.5) - 48 + 1
                        // = 18, clamped to 16.
                        var minX = MathU.Floor((float)(x - radiusH)) - chunkX * 16 - 1.0f;
                        var maxX = MathU.Floor((float)(x + radiusH)) - chunkX * 16 + 1.0f;
                        var minY = MathU.Floor((float)(y - radiusV)) - 1.0f;
                        var maxY = MathU.Floor((float)(y + radiusV)) + 1.0f;
                        var minZ = MathU.Floor((float)(z - radiusH)) - chunkZ * 16 - 1.0f;
                        var maxZ = MathU.Floor((float)(z + radiusH)) - chunkZ * 16 + 1.0f;

                        if (minX < 0.0F)
                        {
                            minX = 0.0F;
                        }

                        if (maxX > 16.0F)
                        {
                            maxX = 16.0F;
                        }

                        if (minY < 1.0F)
                        {
                            minY = 1.0F;
                        }

                        if (maxY > WorldHeight - 8)
                        {
                            maxY = WorldHeight - 8;
                        }

                        if (minZ < 0.0F)
                        {
                            minZ = 0.0F;
                        }

                        if (maxZ > 16.0F)
                        {
                            maxZ = 16.0F;
                        }

                        // Scan the box for ids 8 or 9 and skip carving for this step if any are
                        // found. Setting the flag also ends all three loops at once.
                        var hasWater = false;

                        for (var bx = minX; !hasWater && bx < maxX; bx++)
                        {
                            for (var bz = minZ; !hasWater && bz < maxZ; bz++)
                            {
                                // Each column is read downwards from one above maxY to one below
                                // minY. minY is at least 1, so the lowest read is layer 0.
                                for (var by = maxY + 1.0F; !hasWater && by >= minY - 1.0F; by--)
                                {
                                    if (by >= 0.0F && by < WorldHeight)
                                    {
                                        // Cells are indexed with z first, then y shifted left by
                                        // 4, then x shifted left by Chunk.SIZE_YZ_BITS.
                                        var block = chunk.Blocks[(int)bz + ((int)by << 4) + ((int)bx << Chunk.SIZE_YZ_BITS)];

                                        if (block.Id == 8 || block.Id == 9)
                                        {
                                            hasWater = true;
                                        }

                                        // For columns that are not on the box's side faces, jump
                                        // straight to minY after the first read. The loop
                                        // decrement then lands on the bottom layer. As a result,
                                        // inner columns test only their top and bottom cells, and
                                        // the scan covers just the box's shell.
                                        if (MathU.Abs(by - (minY - 1.0F)) > 1E-06F && MathU.Abs(bx - minX) > 1E-06F && MathU.Abs(bx - (maxX - 1.0F)) > 1E-06F && MathU.Abs(bz - minZ) > 1E-06F && MathU.Abs(bz - (maxZ - 1.0F)) > 1E-06F)
                                        {
                                            by = minY;
                                        }
                                    }
                                }
                            }
                        }

                        if (!hasWater)
                        {
                            // dx and dz are offsets of cell centres from the path, measured in
                            // units of radiusH. Columns outside the unit circle are skipped
                            // entirely.
                            for (float bx = minX; bx < maxX; ++bx)
                            {
                                var dx = (bx + chunkX * 16 + 0.5D - x) / radiusH;

                                for (float bz = minZ; bz < maxZ; ++bz)
                                {
                                    var dz = (bz + chunkZ * 16 + 0.5D - z) / radiusH;
                                    // foundTop is kept for the whole column. Once an id 31 cell
                                    // has been met, every lower cleared cell in that column can
                                    // restore the biome's top block beneath it.
                                    var foundTop = false;

                                    if (dx * dx + dz * dz < 1.0D)
                                    {
                                        for (float by = maxY; by > minY; --by)
                                        {
                                            // dy is measured from the centre of layer by - 1, and
                                            // its square is divided by 6, which stretches the
                                            // shape vertically. The widthFactors entry for that
                                            // layer narrows the horizontal circle.
                                            var dy = (by - 1.0F + 0.5D - y) / radiusV;

                                            if ((dx * dx + dz * dz) * (double)widthFactors[(int)(by - 1.0F)] + dy * dy / 6.0D < 1.0D)
                                            {
                                                int index = (int)bz + ((int)by << 4) + ((int)bx << Chunk.SIZE_YZ_BITS);
                                                int belowIndex = (int)bz + ((int)(by - 1.0F) << 4) + ((int)bx << Chunk.SIZE_YZ_BITS);
                                                var block = chunk.Blocks[index];

                                                if (block.Id == 31)
                                                {
                                                    foundTop = true;
                                                }

                                                // Only ids 1, 3 and 31 are replaced. Cells whose by
                                                // - 1 is below 10 become id 11, and all others
                                                // become id 0.
                                                if (block.Id == 1 || block.Id == 3 || block.Id == 31)
                                                {
                                                    if (by - 1.0F < 10.0F)
                                                    {
                                                        chunk.Blocks[index] = BlockDataFactory.CreateBlockData((byte)11);
                                                    }
                                                    else
                                                    {
                                                        chunk.Blocks[index] = BlockDataFactory.CreateBlockData((byte)0);

                                                        // If the cell below is id 3 and an id 31 cell was
                                                        // met higher in this column, the cell below gets the
                                                        // TopBlock of the column's biome from chunk.Biomes.
                                                        if (foundTop && chunk.Blocks[belowIndex].Id == 3)
                                                        {
                                                            var biome = BiomeLibrary.BiomesList[chunk.Biomes[(int)bx][(int)bz]];
                                                            chunk.Blocks[belowIndex] = BlockDataFactory.CreateBlockData((byte)biome.TopBlock.Id);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // In single-pass mode, the walk ends after the first step that reaches
                            // this point, that is, one that overlapped the chunk and found no id 8
                            // or 9 block.
                            if (singlePass)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts a trench in roughly one call in fifty. For y, an inner draw of 39 allows 20..66,
        /// while an inner draw of 0 allows only 20..27. The trench gets its own seed from rand.
        /// Passing step 0 and maxSteps 0 asks for a full walk of random length.
        /// </summary>
        protected override void RecursiveGenerate(System.Random rand, int chunkX, int chunkZ, int originChunkX, int originChunkZ, ChunkContent chunkPrimerIn)
        {
            if (rand.Next(50) == 0)
            {
                var x = (double)(chunkX * 16 + rand.Next(16));
                var y = (double)(rand.Next(rand.Next(40) + 8) + 20);
                var z = (double)(chunkZ * 16 + rand.Next(16));

                var count = 1;

                for (var i = 0; i < count; ++i)
                {
                    // Yaw spans a full turn. Pitch is (draw - 0.5) * 2 / 8, so a draw of 0.75
                    // gives 0.0625. Width is (2a + b) * 2, so draws of 0.5 and 0.5 give 3.
                    var yaw = NextFloat(rand) * (float)Math.PI * 2.0F;
                    var pitch = ((NextFloat(rand) - 0.5F) * 2.0F) / 8.0F;
                    var width = (NextFloat(rand) * 2.0F + NextFloat(rand)) * 2.0F;
                    GenerateRavine(rand.Next(), originChunkX, originChunkZ, chunkPrimerIn, x, y, z, width, yaw, pitch, 0, 0, 3.0D);
                }
            }
        }
    }
}
