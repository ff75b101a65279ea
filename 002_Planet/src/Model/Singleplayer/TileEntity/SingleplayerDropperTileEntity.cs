/*
 * Models a dropper, a dispenser that first tries to pass one item into an inventory block it faces
 * and spawns the item as a dropped entity only when no such block is there. The neighbour is found
 * through the tile entity service using chunk and local coordinates.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Tools.Map;
using Planet.Model.Map.Item;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.Physics;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.TileEntity
{
    public class SingleplayerDropperTileEntity : SingleplayerDispenserTileEntity
    {
        private readonly ITileEntityService _tileEntityService;

        public override string Id
        {
            get
            {
                return TileEntityType.Dropper.ToString();
            }
        }

        public override pBlockEntityType Type
        {
            get
            {
                return pBlockEntityType.DROPPER;
            }
        }

        public SingleplayerDropperTileEntity(IItemStackFactory itemStackFactory, IEntityPhysicsService entityPhysicsService, ITileEntityService tileEntityService)
            : base(itemStackFactory, entityPhysicsService)
        {
            _tileEntityService = tileEntityService;
        }

        public override void Dispense(Vector3 blockPosition, Vector3i blockDirection)
        {
            int dispenseSlot = DispenseSlot;
            if (dispenseSlot < 0)
            {
                return;
            }
            ItemStack itemStack = this[dispenseSlot];
            // Steps one block along the facing in map space. That position is then split into a
            // chunk coordinate (held in direction) and a position inside the chunk for the lookup.
            Vector3i mapPosition = (Vector3i.Unity2MapPosition(blockPosition) + blockDirection);
            Vector2i direction = Chunk.ToChunkPosition(mapPosition);

            Vector3i localPosition = Chunk.ToLocalPosition(mapPosition);
            ISingleplayerTileEntity staticTileEntity = _tileEntityService.Get(direction, localPosition);
            if (staticTileEntity != null && staticTileEntity.HasInventory)
            {
                // The whole slot stack is passed, but only one item is moved into the neighbour.
                PutStackToNearTileEntity(staticTileEntity, itemStack);
            }
            else
            {
                Vector3 dispensePosition = GetDispensePosition(blockPosition, blockDirection);
                ItemStack itemClone = itemStack.Clone();
                itemClone.SetStackSize(1);
                DoDispense(itemClone, dispensePosition, blockDirection);
                itemStack.DecreaseItemCount(1);

                ApplyChange();
            }
        }

        /// <summary>
        /// AddItemStack reduces the source stack itself, so no separate decrement is needed here.
        /// Both this block and the neighbour are notified so each publishes its new contents.
        /// </summary>
        private void PutStackToNearTileEntity(ISingleplayerTileEntity tileEntity, ItemStack stack)
        {
            List<int> result = (tileEntity as ISingleplayerTileEntityInventory).AddItemStack(stack, 1);
            if (result?.Count != 0)
            {
                tileEntity.ApplyChange();
                ApplyChange();
            }
        }
    }
}
