/*
 * Models a dispenser, a 9-slot chest that ejects one item at a time as a dropped entity. Dispense
 * picks a random occupied slot, spawns a one-item copy just outside the block face and reduces the
 * source slot. DoDispense and GetDispensePosition are protected so the dropper subclass can reuse
 * them.
 */
using System;
using LibNbt.Tags;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Service.Network;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenject;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Singleplayer.Physics;

namespace Planet.Model.Singleplayer.TileEntity
{
    public class SingleplayerDispenserTileEntity : SingleplayerChestTileEntity, ISingleplayerDispenserTileEntity
    {
        private readonly IEntityPhysicsService _entityPhysicsService;

        /// <summary>
        /// Picks uniformly among occupied slots in one pass. The k-th occupied slot replaces the
        /// current choice with probability 1/k, because Random.Range(0, k) excludes k. With 3
        /// occupied slots, each ends up with a 1/3 chance. Returns -1 when all slots are empty.
        /// </summary>
        protected int DispenseSlot
        {
            get
            {
                int dispenseSlot = -1;
                int index = 1;
                for (int i = 0; i < InventorySize; i++)
                {
                    if (!Inventory[i].IsEmpty)
                    {
                        if (UnityEngine.Random.Range(0, index++) == 0)
                        {
                            dispenseSlot = i;
                        }
                    }
                }
                return dispenseSlot;
            }
        }

        public override string Id
        {
            get
            {
                return TileEntityType.Dispenser.ToString();
            }
        }

        public override int InventorySize => 9;

        public SingleplayerDispenserTileEntity(IItemStackFactory itemStackFactory, IEntityPhysicsService entityPhysicsService)
            : base(itemStackFactory)
        {
            _entityPhysicsService = entityPhysicsService;
        }

        public override pBlockEntityType Type
        {
            get
            {
                return pBlockEntityType.DISPENSER;
            }
        }

        public virtual void Dispense(Vector3 blockPosition, Vector3i blockDirection)
        {
            int dispenseSlot = DispenseSlot;
            if (dispenseSlot < 0)
            {
                return;
            }

            ItemStack itemStack = this[dispenseSlot];
            Vector3 dispensePosition = GetDispensePosition(blockPosition, blockDirection);
            // A copy of one item is spawned, and the slot itself is reduced by one.
            ItemStack itemClone = itemStack.Clone();
            itemClone.SetStackSize(1);
            DoDispense(itemClone, dispensePosition, blockDirection);
            itemStack.DecreaseItemCount(1);

            ApplyChange();
        }

        protected void DoDispense(ItemStack stack, Vector3 position, Vector3i blockDirection)
        {
            // The spawn point is lowered by 0.15625 for horizontal faces and by 0.125 when the
            // direction has a vertical component.
            var offset = blockDirection.Y == 0 ? 0.15625f : 0.125f;
            Vector3 spawnPosition = position - (Vector3.up * offset);
            ISingleplayerDroppableItem droppableItem = _entityPhysicsService.CreateDroppableItem(stack, spawnPosition, 0L);

            // The horizontal speed along the facing is between 0.2 and 0.3, and the upward speed
            // is 0.2. Each axis then gets Gaussian noise scaled by 0.045.
            float dispenseProj = UnityEngine.Random.value * 0.1f + 0.2f;
            float motionX = blockDirection.X * dispenseProj;
            float motionY = 0.2f;
            float motionZ = blockDirection.Z * dispenseProj;

            motionX += UnityEngine.MathU.RandomGaussian() * 0.0075f * 6f;
            motionY += UnityEngine.MathU.RandomGaussian() * 0.0075f * 6f;
            motionZ += UnityEngine.MathU.RandomGaussian() * 0.0075f * 6f;

            droppableItem.Motion = new Vector3(motionX, motionY, motionZ);
        }

        /// <summary>
        /// Returns the block centre pushed 0.7 blocks along the facing. For example, block (2,5,3)
        /// facing (1,0,0) gives (3.2,5.5,3.5).
        /// </summary>
        protected static Vector3 GetDispensePosition(Vector3 blockPosition, Vector3i blockDirection)
        {
            Vector3 blockCenter = Vector3.one * 0.5f;
            return blockPosition + blockCenter + (Vector3)blockDirection * 0.7f;
        }
    }
}
