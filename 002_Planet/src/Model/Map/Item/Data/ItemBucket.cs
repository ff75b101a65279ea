/*
 * Handles bucket items, where container id 0 means empty and any other id is the content held. Use
 * checks the following in order: block 118 at the hit position, a sound when pouring container 8
 * onto block 51, picking up a source fluid, and finally pouring into the placement cell or the
 * cell above it. Every change goes through ApplyItemToBlock.
 */
using Planet.Controller.Audio;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Material;
using Planet.Service.Map;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Item.Data
{
    public class ItemBucket : Item
    {
        private readonly IAudioController _audioController;
        private readonly short _containerId;
        public bool IsEmpty => _containerId == 0;

        public ItemBucket(short id, short containerId, byte maxStackSize = 1) : base(id)
        {
            _containerId = containerId;
            MaxStackSize = maxStackSize;
        }

        /// <summary>
        /// Without this overload, _audioController stays null and the sound call is skipped.
        /// </summary>
        public ItemBucket(short id, short containerId, byte maxStackSize, IAudioController audioController) : this(id, containerId, maxStackSize)
        {
            _audioController = audioController;
        }

        public override bool Use(ItemStack itemStack, Block.Block blockInHand, CardinalDirections side,
            Vector3i hitPosition, Vector3i position, IMap map, IBlockDataFactory blockDataFactory,
            IPlayerController playerController, IBlocksProcessService blocksProcessService, IBlockSet blockSet)
        {
            var block = map.GetBlockData(position);
            var blockOnHit = map.GetBlockData(hitPosition);

            // The condition groups as (empty and metadata 3) or (container 8 and metadata not 3),
            // and block 118 returns true either way.
            if (blockOnHit.Id == 118)
            {
                // if bucket is empty and cauldron has ml(metadata) == 3
                // or bucket has water and cauldron is not full
                if (IsEmpty && blockOnHit.Metadata == 3 || !IsEmpty && _containerId == 8 && blockOnHit.Metadata != 3)
                    blocksProcessService.ApplyItemToBlock(hitPosition, itemStack.ToPItem(), blockOnHit.ToTDL());

                return true;
            }

            if (block.Id == 51 && !IsEmpty && _containerId == 8)
                _audioController?.PlayFireExtinguishing((Vector3)hitPosition);

            // Only fluid at metadata 0 is picked up. Other levels fall through to the pouring
            // branch, which an empty bucket skips.
            if (IsEmpty && blockOnHit.IsFluid && blockOnHit.Metadata == 0)
            {
                blocksProcessService.ApplyItemToBlock(hitPosition, itemStack.ToPItem(), blockOnHit.ToTDL());
                return true;
            }

            if (!IsEmpty)
            {
                BlockMaterial materialBlock
                    = map.GetBlockMaterial(position.X, position.Y, position.Z);

                if (!materialBlock.IsLiquid)
                {
                    // Replaceable material takes the content in place. Any other non-solid,
                    // non-liquid material pushes it one block up, where it is applied only if that
                    // cell is empty. Liquid or solid material gets nothing, and Use still returns
                    // true.
                    if (materialBlock.Replaceable)
                        blocksProcessService.ApplyItemToBlock(position, itemStack.ToPItem(), block.ToTDL());
                    else if (!materialBlock.IsSolid)
                    {
                        position += Vector3i.Up;
                        block = map.GetBlockData(position);
                        if (block.IsEmpty)
                            blocksProcessService.ApplyItemToBlock(position, itemStack.ToPItem(), block.ToTDL());
                    }
                }
            }

            return true;
        }
    }
}
