/*
 * Handles bone meal used on a block: TryApply picks a growth effect from the target block's id.
 * The private helpers then either place blocks through PutBlockService or ask decorators from the
 * injected factory to build features around the position. Each helper reports which chunks it
 * touched, so the caller can refresh them. Many effects roll Unity's Random, so a use may change
 * nothing. Whenever a branch marks the use as applied, one bone meal is taken from the held stack
 * and an inventory update event is sent for the current slot.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Data;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.Map;
using Planet.Service.Network;
using Planet.Service.Singleplayer.ChunkContent.Biome;
using Planet.Service.Singleplayer.ChunkContent.Generator;
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;
using protocol;
using UnityEngine;

namespace Planet.Service.Singleplayer.ActionProcessor.ApplyToBlock
{
    internal class ApplyBoneMeal : ApplyToBlock
    {
        /// <summary>
        /// Supplies the flower, grass, huge mushroom and tree decorators; a fresh decorator is
        /// requested on each use rather than stored.
        /// </summary>
        private readonly IDecoratorFactory _decoratorFactory;

        public ApplyBoneMeal(ISingleplayerPutBlockService putBlockService, ISingleplayerPlayerHolder singleplayerPlayerHolder, IMap map,
            IProcessEventService processEventService, IItemStackFactory itemStackFactory, IDecoratorFactory decoratorFactory)
            : base(putBlockService, singleplayerPlayerHolder, map, processEventService, itemStackFactory)
        {
            _decoratorFactory = decoratorFactory;
        }

        /// <summary>
        /// Returns true when the block id matched a branch that counts as a use, even if a random
        /// roll then left the world unchanged; changedChunks is never null.
        /// </summary>
        public override bool TryApply(BlockData blockData, Vector3i localPos, Vector2i chunkPosition, out List<Vector2i> changedChunks)
        {
            changedChunks = new List<Vector2i>();
            bool applied = false;
            // Grass always changes, so its own chunk is the only one reported.
            if (blockData.Id == (byte) BlockIdsEnum.Grass)
            {
                ApplyToGrass(localPos, chunkPosition);
                changedChunks.Add(chunkPosition);
                applied = true;
            }
            else if (blockData.Id == (byte) BlockIdsEnum.Dirt || blockData.Id == (byte) BlockIdsEnum.Poppy)
            {
                // Dirt and poppy spread decoration over nearby dirt; the returned list may name
                // neighbouring chunks and may repeat one.
                changedChunks.AddRange(ApplyToGround(localPos, chunkPosition));
                applied = true;
            }
            else if (blockData.Id == (byte) BlockIdsEnum.CarrotBlock
                     || blockData.Id == (byte) BlockIdsEnum.PotatoesBlock
                     || blockData.Id == (byte) BlockIdsEnum.BeetrootBlocks
                     || blockData.Id == (byte) BlockIdsEnum.WheatBlock
                     || blockData.Id == (byte) BlockIdsEnum.MelonStem
                    )
            {
                // Growth stage 7 counts as fully grown: the bone meal is then not used, and
                // TryApply returns false for that block.
                if (blockData.Metadata != 7)
                {
                    // Random.Range with ints excludes the upper bound, so the stage grows by 2 to
                    // 4 and is clamped at 7; for example, stage 5 plus a roll of 3 gives 8, which
                    // is stored as 7.
                    PutBlockService.PutBlockData(blockData.Id, (byte) Mathf.Clamp(blockData.Metadata + Random.Range(2, 5), 0, 7), chunkPosition.ToWorldPosition(localPos));
                    changedChunks.Add(chunkPosition);
                    applied = true;
                }
            }
            else if (blockData.Id == (byte) BlockIdsEnum.CocoaPlantBlock)
            {
                // Cocoa's last stage is 3; below it the item is spent even when the roll below
                // fails.
                if (blockData.Metadata != 3)
                {
                    // Rolls 0 to 3 and lets 0, 1 and 2 pass: a three in four chance to grow one
                    // stage.
                    if (Random.Range(0, 4) <= 2)
                    {
                        PutBlockService.PutBlockData(blockData.Id, (byte) Mathf.Clamp(blockData.Metadata + 1, 0, 3), chunkPosition.ToWorldPosition(localPos));
                        changedChunks.Add(chunkPosition);
                    }
                    applied = true;
                }
            }
            else if (blockData.Id == (byte) BlockIdsEnum.BrownMushroomBlock || blockData.Id == (byte) BlockIdsEnum.RedMushroomBlock)
            {
                // 4 of the 10 values pass here, and ApplyToMushroom rolls again at 5 in 10, so a
                // huge mushroom grows on about 20% of uses, while bone meal is consumed on every
                // use.
                var isApplied = Random.Range(0, 10) < 4;
                if (isApplied)
                {
                    var result = ApplyToMushroom(blockData, localPos, chunkPosition);
                    if (result != null)
                        changedChunks.AddRange(result);
                }

                applied = true;
            }
            else if (blockData.Id == (byte) BlockIdsEnum.Sapling)
            {
                // Same first roll as mushrooms; combined with ApplyToSapling's 46 in 100 roll, a
                // tree grows on about 18.4% of uses.
                var isApplied = Random.Range(0, 10) < 4;
                if (isApplied)
                {
                    var result = ApplyToSapling(blockData, localPos, chunkPosition);
                    if (result != null)
                        changedChunks.AddRange(result);
                }

                applied = true;
            }
            else if (blockData.Id == (byte) BlockIdsEnum.SugarCane)
            {
                // Only the clicked chunk is reported, because the added stalks share the clicked
                // column's X and Z.
                ApplyToSugarCane(localPos, chunkPosition);
                changedChunks.Add(chunkPosition);
                applied = true;
            }

            if (applied)
            {
                // The held stack is changed in place; the third event argument is false here,
                // while the tool handlers pass the stack's NeedToRemove.
                ItemStack stack = SingleplayerPlayer.SingleplayerInventory.CurrentItem;
                stack.DecreaseItemCount(1);
                ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {SingleplayerPlayer.SingleplayerInventory.CurrentInventorySlot}, new List<pItemStack> {EventServiceFactory.CreatePItemStack(stack)}, false);
            }

            return applied;
        }

        /// <summary>
        /// One in eight uses places a poppy with a random metadata taken from the count of
        /// PoppyBlock.PoppyMetadata values; the rest place tall grass with metadata 2. Either block
        /// is written at the clicked position itself, not above it.
        /// </summary>
        private void ApplyToGrass(Vector3i localPos, Vector2i chunkPosition)
        {
            if (UnityEngine.Random.Range(0, 8) == 0)
            {
                //apply flower
                var poppyMetadataId = UnityEngine.Random.Range(0, System.Enum.GetValues(typeof(PoppyBlock.PoppyMetadata)).Length);
                PutBlockService.PutBlockData((byte) BlockIdsEnum.Poppy, (byte) poppyMetadataId, chunkPosition.ToWorldPosition(localPos));
            }
            else
            {
                //apply grass
                PutBlockService.PutBlockData((byte) BlockIdsEnum.TallGrass, (byte) 2, chunkPosition.ToWorldPosition(localPos));
            }
        }

        /// <summary>
        /// Scans a box 9 wide in X and Z and 3 tall in Y around the position, 243 cells, giving
        /// each a one in five chance. A chosen cell must be dirt with an empty cell above it, and
        /// the plant goes into that upper cell.
        /// </summary>
        private List<Vector2i> ApplyToGround(Vector3i localPos, Vector2i chunkPosition)
        {
            var changedChunk = new List<Vector2i>();
            var worldPos = chunkPosition.ToWorldPosition(localPos);
            // The `as` casts yield null if the factory returns another type; the ?. calls below
            // then skip decorating.
            FlowerDecorator flowerDecorator = _decoratorFactory.CreateDecorator(DecoratorType.Flower) as FlowerDecorator;
            GrassDecorator grassDecorator = _decoratorFactory.CreateDecorator(DecoratorType.Grass) as GrassDecorator;
            for (var i = -1; i <= 1; i++)
            {
                for (var j = -4; j <= 4; j++)
                {
                    for (var k = -4; k <= 4; k++)
                    {
                        bool isApplied = UnityEngine.Random.Range(0, 5) == 0;
                        if (!isApplied) continue; //only cover 20%            
                        var pos = new Vector3i(worldPos.X + j, worldPos.Y + i, worldPos.Z + k);
                        if (Map.GetBlockData(pos).Id != (byte) BlockIdsEnum.Dirt) continue;
                        if (!Map.GetBlockData(pos + Vector3i.Up).IsEmpty) continue;
                        // Coin flip between a flower and grass.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            flowerDecorator?.Decorate(PutBlockService, Map, pos + Vector3i.Up);
                        }
                        else
                        {
                            grassDecorator?.Decorate(PutBlockService, Map, pos + Vector3i.Up);
                        }

                        // The chunk of the dirt cell is recorded once per decorated cell, so the
                        // same chunk can appear many times.
                        changedChunk.Add(pos.ToChunkPosition());
                    }
                }
            }

            return changedChunk;
        }

        /// <summary>
        /// Returns null when the 5 in 10 roll (0 to 4 of 0 to 9) fails, which TryApply treats as no
        /// change. Otherwise the huge mushroom decorator gets the block's metadata, and every
        /// position it reports is mapped to its chunk.
        /// </summary>
        private List<Vector2i> ApplyToMushroom(BlockData blockData, Vector3i localPos, Vector2i chunkPosition)
        {
            if (UnityEngine.Random.Range(0, 10) <= 4)
            {
                List<Vector2i> changedChunk = new List<Vector2i>();
                GrowingDecorator decorator = _decoratorFactory.CreateDecorator(DecoratorType.HugeMushroom) as GrowingDecorator;
                var decorators = decorator.Decorate(PutBlockService, Map, chunkPosition.ToWorldPosition(localPos), blockData.Metadata);
                foreach (var pos in decorators)
                {
                    changedChunk.Add(pos.ToChunkPosition());
                }

                return changedChunk;
            }

            return null;
        }

        /// <summary>
        /// The roll passes for 0 to 45, which is 46 of 100 values. The sapling's metadata both
        /// picks the tree decorator from SaplingBlockDecorator.TreesBiomeTypes and is passed on to
        /// Decorate.
        /// </summary>
        private List<Vector2i> ApplyToSapling(BlockData blockData, Vector3i localPos, Vector2i chunkPosition)
        {
            if (UnityEngine.Random.Range(0, 100) <= 45)
            {
                List<Vector2i> changedChunk = new List<Vector2i>();


                var decorator = _decoratorFactory.CreateDecorator(SaplingBlockDecorator.TreesBiomeTypes[blockData.Metadata]) as GrowingDecorator;
                var decorators = decorator.Decorate(PutBlockService, Map, chunkPosition.ToWorldPosition(localPos), blockData.Metadata);
                foreach (var pos in decorators)
                {
                    changedChunk.Add(pos.ToChunkPosition());
                }

                return changedChunk;
            }

            return null;
        }

        /// <summary>
        /// Counts sugar cane in the five cells from two below to two above the clicked cell. If
        /// there are fewer than 3, it fills upward from the clicked cell for up to three cells,
        /// skipping existing cane and stopping at the first cell that is neither cane nor empty.
        /// Example: a lone stalk with air above counts 1, keeps itself and gains two stalks, ending
        /// at 3.
        /// </summary>
        private void ApplyToSugarCane(Vector3i localPos, Vector2i chunkPosition)
        {
            int currentCount = 0;
            for (var i = -2; i <= 2; i++)
            {
                var pos = new Vector3i(localPos.X, localPos.Y + i, localPos.Z);
                var bd = Map.GetBlockData(chunkPosition.ToWorldPosition(pos));
                if (bd.Id != (byte) BlockIdsEnum.SugarCane) continue;
                currentCount += 1;

                // Counting goes past 3 only until a fourth stalk is seen, then stops; below, only
                // whether the total reached 3 matters.
                if (currentCount <= 3) continue;
                break;
            }

            if (currentCount < 3)
            {
                for (var i = 0; i < 3; i++)
                {
                    var pos = new Vector3i(localPos.X, localPos.Y + i, localPos.Z);
                    var bd = Map.GetBlockData(chunkPosition.ToWorldPosition(pos));
                    if (bd.Id == (byte) BlockIdsEnum.SugarCane) continue;
                    if (!bd.IsEmpty) break;
                    PutBlockService.PutBlockData((byte) BlockIdsEnum.SugarCane, 0, chunkPosition.ToWorldPosition(pos));
                    currentCount += 1;

                    // Stops once a placement pushes the count past 3; since the count starts below
                    // 3 and at most three cells are visited, the loop usually ends by itself
                    // first.
                    if (currentCount <= 3) continue;
                    break;
                }
            }
        }
    }
}
