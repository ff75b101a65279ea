/*
 * Revenge targeting for a zombie pigman. Initialize stores the pigman and turns broadcasting on in
 * the base, so nearby mobs of the same type also take the attacker as their target. StartExecuting
 * makes this pigman angry before the base assigns any targets.
 */
using Planet.Model.Singleplayer.Entity.Mobs;
using Planet.Service.Collision;
using Planet.Service.Singleplayer.Physics;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIHurtByAggressor :
        // Container
        EntityAIHurtByTarget, IEntityAIHurtByAggressor
    {
        private IZombiePigman _zombiePigman;

        public EntityAIHurtByAggressor(IEntityPhysicsService entityPhysicsService,
            ISingleplayerCollisionEntityService collisionEntityService) : base(entityPhysicsService,
            collisionEntityService)
        {
        }

        public override void StartExecuting()
        {
            _zombiePigman.BeAngry();
            base.StartExecuting();
        }

        public IEntityAIBase Initialize(IZombiePigman zombiePigman)
        {
            _zombiePigman = zombiePigman;
            return Initialize(zombiePigman, true);
        }
    }
}
