/*
 * Sheep interaction on top of feeding: shears shear an unsheared sheep, an ink sac recolors it,
 * and any other held item falls back to FeedEntityProcessor. Shearing drops two or three wool
 * stacks tied to the sheep's SkinId, marks the sheep as sheared and damages the shears by
 * ItemDamage. Recoloring maps the ink sac's damage value to a skin id and spends one ink sac. Both
 * paths publish a sheep entity update, then an inventory update for the selected slot that
 * includes NeedToRemove.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Item;
using Planet.Model.Network.Protobuf.Event;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Mobs;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Network;
using Planet.Service.Singleplayer.Physics;
using protocol;
using Vector2i = Planet.Tools.Map.Vector2i;
using UnityEngine;
using Zenjector.Interface;
using System.Collections.Generic;

namespace Planet.Service.Singleplayer.EntityProcessor
{
    public class SheepProcessor : FeedEntityProcessor
    {
        #region Constants

        /// <summary>
        /// Colors are mirrored against this value: the skin id is 15 minus the dye's damage value.
        /// </summary>
        private const int SheepColorCount = 15;
        private const short ItemDamage = 1;

        #endregion

        #region Fields

        private IEntityPhysicsService _entityPhysicsService;
        private IItemStackFactory _itemStackFactory;
        #endregion

        #region Constructors and Destructors

        public SheepProcessor(ISingleplayerPlayerHolder singleplayerPlayerHolder, IProcessEventService processEventService,
            IEntityPhysicsService entityPhysicsService, IItemStackFactory itemStackFactory)
            : base(singleplayerPlayerHolder, processEventService)
        {
            _entityPhysicsService = entityPhysicsService;
            _itemStackFactory = itemStackFactory;
        }

        #endregion

        #region Public Methods and Operators

        public override bool Apply(ISingleplayerEntity entity)
        {
            var currentItem = SingleplayerPlayer.SingleplayerInventory.CurrentItem;
            if (currentItem.IsEmpty)
            {
                return false;
            }
            // Direct cast: any entity that is not an ISheep throws InvalidCastException here.
            var sheep = (ISheep) entity;
            // An already sheared sheep skips this branch and falls through to the ink sac and
            // feeding checks.
            if (currentItem.Item.Id == (int) BlockType.SHEARS && !sheep.IsSheared)
            {
                ShearSheep(sheep);
                return true;
            }
            if (currentItem.Item.Id == (int) BlockType.INK_SAC)
            {
                SetColorSheep(sheep, currentItem.ItemDamage);
                return true;
            }
            return base.Apply(entity);
        }

        public override IList<IReleasable> Release()
        {
            _itemStackFactory = null;
            _entityPhysicsService = null;
            // Clears this class's references, then the base ones.
            return base.Release();
        }

        #endregion

        #region Methods

        private void SetColorSheep(ISheep sheep, int color)
        {
            var currentItem = SingleplayerPlayer.SingleplayerInventory.CurrentItem;
            Vector2i chunkPos = Chunk.ToChunkPosition(sheep.Position3I);
            Vector3 localPos = Chunk.ToLocalPosition(sheep.Position);
            // Example: damage 4 gives skin id 11, and the event's color field below gets the same
            // value.
            sheep.SkinId = (byte) (SheepColorCount - color);
            MapEntityUpdatedEvent entityEvent = EventServiceFactory.CreateMapEntityUpdatedEvent(
                sheep.Id, pMapEntityType.SHEEP,
                chunkPos, localPos, sheep.Rotation.y, 0, false, 0);
            entityEvent.ProtoEvent.entity.color = SheepColorCount - color;
            ProcessEventService.ProcessMapEntityUpdatedEvent(entityEvent);
            currentItem.DecreaseItemCount(1);
            ProcessEventService.ProcessInventoryUpdatedEvent(
                new[] {SingleplayerPlayer.SingleplayerInventory.CurrentInventorySlot},
                new[] {EventServiceFactory.CreatePItemStack(currentItem)}, currentItem.NeedToRemove);
        }

        private void ShearSheep(ISheep sheep)
        {
            var currentItem = SingleplayerPlayer.SingleplayerInventory.CurrentItem;
            // Integer Range excludes the upper bound, so 2 or 3 wool stacks drop.
            int shearCount = UnityEngine.Random.Range(2, 4);
            for (var i = 0; i < shearCount; i++)
            {
                // Each stack holds one wool and takes the sheep's SkinId as its third argument,
                // the same value sent below as the sheep's color.
                ItemStack wool = _itemStackFactory.CreateItemStack((int) BlockType.WOOL, 1, sheep.SkinId);
                // Spawned one unit above the sheep, with the sheep's id passed along.
                var item = _entityPhysicsService.CreateDroppableItem(wool, sheep.Position + Vector3.up, sheep.Id);
                // Pushes each drop at a speed of 0.25 along forward turned by a random yaw of 0 to
                // 359 degrees.
                item.AddVelocity(Quaternion.Euler(0, UnityEngine.Random.Range(0, 360),
                    UnityEngine.Random.Range(5, 30)) * (Vector3.forward * 0.25f));
            }

            // Set before the event is built, so later uses of shears take the other branches.
            sheep.IsSheared = true;
            // Chunk coordinates come from the integer block position here, unlike the feeding
            // paths, which read ChunkPosition.
            Vector2i chunkPos = Chunk.ToChunkPosition(sheep.Position3I);
            Vector3 localPos = Chunk.ToLocalPosition(sheep.Position);
            MapEntityUpdatedEvent entityEvent = EventServiceFactory.CreateMapEntityUpdatedEvent(
                sheep.Id, pMapEntityType.SHEEP,
                chunkPos, localPos, sheep.Rotation.y, 0, false, 0);
            EventServiceFactory.SpecifySheared(entityEvent, true);
            entityEvent.ProtoEvent.entity.color = sheep.SkinId;
            ProcessEventService.ProcessMapEntityUpdatedEvent(entityEvent);
            // damage item use shear
            currentItem.DamageItem(ItemDamage);
            ProcessEventService.ProcessInventoryUpdatedEvent(
                new[] {SingleplayerPlayer.SingleplayerInventory.CurrentInventorySlot},
                new[] {EventServiceFactory.CreatePItemStack(currentItem)}, currentItem.NeedToRemove);
        }

        #endregion
    }
}
