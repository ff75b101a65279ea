/*
 * Resolves a melee hit by the player on an entity. Damage is the player's attack points plus the
 * bonus of the held item, if there is one. The held stack's HitEntity is called and the slot is
 * reported to the client. The physics service then applies the hit, with the player as attacker.
 */
using System.Collections.Generic;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Network;
using Planet.Service.Singleplayer.Physics;
using Planet.Tools.Map;
using protocol;

namespace Planet.Service.Singleplayer.ActionProcessor
{
    public class HitEntityProcess : BaseActionProcess
    {
        private readonly IEntityPhysicsService _entityPhysicsService;
        private readonly ISingleplayerPlayer   _singleplayerPlayer;

        public HitEntityProcess(IProcessEventService      processEventService,
                                ISingleplayerPlayerHolder singleplayerPlayerHolder,
                                IEntityPhysicsService     entityPhysicsService) : base(processEventService)
        {
            _singleplayerPlayer  = singleplayerPlayerHolder.Player;
            _entityPhysicsService = entityPhysicsService;
        }

        #region Implement BaseActionProcess

        public override List<Vector2i> Process(ProtoAction action)
        {
            var hitEntityAction  = action.Msg.hit_entity_action;
            var chunkPosition    = new Vector2i(hitEntityAction.chunk_position.x, hitEntityAction.chunk_position.z);
            var entityId         = hitEntityAction.entity_id;
            ItemStack itemStack  = _singleplayerPlayer.SingleplayerInventory.CurrentItem;

            // The cast truncates: a Result of 2.7 becomes 2, and with a held item adding 4 the
            // total damage is 6.
            int damage = (int) _singleplayerPlayer.AttackPoints.Result;

            if (itemStack != null)
            {
                damage += itemStack.GetDamageVsEntity();
                // The update below is sent after HitEntity is called on the stack, so it carries
                // the stack's state and its NeedToRemove flag as they stand after that call.
                itemStack.HitEntity();

                ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {_singleplayerPlayer.SingleplayerInventory.CurrentInventorySlot},
                                                                 new List<pItemStack> {EventServiceFactory.CreatePItemStack(itemStack)},
                                                                 itemStack.NeedToRemove);
            }

            // With no held item, the hit still lands with only the base attack damage.
            _entityPhysicsService.HitEntity(chunkPosition, entityId, damage, _singleplayerPlayer);
            return null;
        }

        #endregion
    }
}
