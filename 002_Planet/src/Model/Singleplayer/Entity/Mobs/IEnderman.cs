/*
 * Aggressive enderman contract. It has an optional carried BlockData, checked with
 * IsBlockCarriable, and a water-damage component. It can teleport randomly, to a position or to an
 * entity.
 */
using Planet.Model.Map.Block;
using Planet.Service.Singleplayer;
using UnityEngine;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public interface IEnderman : IAggresiveMob
    {
        BlockData? BlockInHand { get; set; }
        ISingleplayerWaterDamage SingleplayerWaterDamage { get; }

        bool IsBlockCarriable(BlockData blockData);

        void TeleportRandomly();

        void TeleportTo(Vector3 position);

        void TeleportToEntity(ILivingEntity entity);
    }
}
