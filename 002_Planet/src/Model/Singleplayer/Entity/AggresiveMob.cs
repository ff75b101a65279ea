/*
 * Base for hostile mobs. It fixes a 0.6 by 1.8 box, the Monster creature type and a spawn light
 * range of 1 to 8, and fills health to MaxHealth on construction. Initialize runs the base setup
 * and then installs survival or creative AI, both left to subclasses. A subclass that enables
 * CanDropHead gets item 397, with its HeadMetadata, added to loot when an explosion from a charged
 * Creeper kills it.
 */
using Planet.Model.Singleplayer.Entity.Mobs;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;
using protocol;

namespace Planet.Model.Singleplayer.Entity
{
    public abstract class AggresiveMob : Mob, IAggresiveMob
    {
        #region Overrides of Entity

        public override float Height
        {
            get { return 1.8f; }
        }

        public override float Width
        {
            get { return 0.6f; }
        }

        #endregion

        #region Overrides of Mob

        public override Planet.Enums.CreatureType CreatureType
        {
            get { return Planet.Enums.CreatureType.Monster; }
        }

        #endregion

        private bool _killedByChargedCreeper;

        #region Constructor

        protected AggresiveMob(Model.Map.IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ILivingEntityCompositor compositor)
            : base(map, toolsService, mobAiTaskFactory, compositor)
        {
            Health = MaxHealth;
        }

        #endregion Constructor

        #region Abstract methods

        protected abstract void InitCreativeAI();

        protected abstract void InitSurvivalAI();

        #endregion

        #region Overrides of SingleplayerEntity

        public override void Initialize(long id, UnityEngine.Vector3 position, float rotation, pMapEntityType mapEntityType, bool isSurvival)
        {
            base.Initialize(id, position, rotation, mapEntityType, isSurvival);

            if (isSurvival)
            {
                InitSurvivalAI();
            }
            else
            {
                InitCreativeAI();
            }
        }

        #endregion

        /// <summary>
        /// This is false by default, so no head drop is tracked unless a subclass overrides it.
        /// </summary>
        protected virtual bool CanDropHead
        {
            get { return false; }
        }

        protected virtual int HeadMetadata
        {
            get { return 0; }
        }

        #region Overrides of Mob

        /// <summary>
        /// DamageEntity sets the flag and nothing clears it, so every later GetLoot call also
        /// includes the extra stack.
        /// </summary>
        public override System.Collections.Generic.List<pItemStack> GetLoot()
        {
            var loot = base.GetLoot();

            if (_killedByChargedCreeper)
            {
                loot.Add(EventServiceFactory.CreatePItemStack(397, HeadMetadata));
            }

            return loot;
        }

        #endregion

        #region Overrides of Mob

        public override void DamageEntity(float damage, pDamageType type, ISingleplayerEntity source = null)
        {
            if (CanDropHead)
            {
                var creeper = source as Creeper;
                // This is checked before base damage lowers Health, so only a lethal hit counts.
                // With Health 4, an explosion of 4 or more from a charged Creeper sets the flag,
                // while 3 does not.
                if (creeper != null && damage >= Health && type == pDamageType.EXPLOSION && creeper.IsCharged)
                {
                    _killedByChargedCreeper = true;
                }
            }

            base.DamageEntity(damage, type, source);
        }

        #endregion

        #region Overrides of Mob

        public override int GetMaxRequiredSpawnLight()
        {
            return 8;
        }

        public override int GetMinRequiredSpawnLight()
        {
            return 1;
        }

        #endregion
    }
}
