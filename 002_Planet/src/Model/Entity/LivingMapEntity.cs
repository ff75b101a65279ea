/*
 * Abstract base for living entities, with a default 1.8 by 0.6 box, a Dead flag, and a passive
 * attack state that subclasses may override.
 */
using Planet.Enums;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    public abstract class LivingMapEntity : MapEntity, ILivingMapEntity
    {
        public override float Height => 1.8f;

        public override float Width => 0.6f;

        public virtual AttackMobsAllowedState CurrentMobAllowedState => AttackMobsAllowedState.PassiveMobsAllowed;
        public bool Dead { get; set; }

        protected LivingMapEntity(IMap map) : base(map)
        {
        }

        public virtual bool CanBeAttacked(byte playerChunkAttackMobAllowedState)
        {
            // The chunk byte, the player byte and the mob state are ANDed together; every bit of
            // the state must survive, so a bit that is missing from either byte gives false.
            return (Map.GetChunk(ServerChunkPosition).AttackMobsAllowed & playerChunkAttackMobAllowedState &
                    (byte) CurrentMobAllowedState) == (byte) CurrentMobAllowedState;
        }
    }
}
