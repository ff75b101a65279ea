/*
 * Base for mobs that age and breed. The constructor takes age and breeding components from the
 * compositor and binds both to this entity, and the overrides pass each lifecycle step on to them.
 * Enable and Disable toggle the components, and LoadEntity and WriteEntity add their NBT data
 * after the base mob's. Each living update ticks age and then breeding while enabled, and
 * surviving damage resets breeding's in-love state. CreateUpdatedEvent packs position, rotation,
 * hunger, maturity and skin into one map event.
 */
using System.Collections.Generic;
using MathU = UnityEngine.MathU;
using Planet.Model.Map;
using Planet.Model.Network.Protobuf.Event;
using Planet.Model.Singleplayer.Entity.Age;
using Planet.Model.Singleplayer.Entity.Breeding;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;
using protocol;

namespace Planet.Model.Singleplayer.Entity
{
    public abstract class AgeableEntity : Mob, IAgeableEntity
    {
        #region Overrides of Mob

        protected override List<Drop> RareDrops
        {
            // A new list is built on every read, holding a single Drop for ItemKey (351, 3).
            get { return new List<Drop> { new Drop(new ItemKey(351, 3), 3f, 1, 3) }; }
        }

        #endregion

        protected AgeableEntity(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, compositor)
        {
            // The compositor must supply both components, and each is bound to this entity with
            // Initialize before the constructor returns.
            Breeding = Compositor.GetComponent<SingleplayerBreeding>();
            Age = Compositor.GetComponent<SingleplayerAge>();

            Breeding.Initialize(this);
            Age.Initialize(this);
        }

        #region Implementation of IAgeableEntity

        public ISingleplayerAge Age { get; private set; }

        public ISingleplayerBreeding Breeding { get; private set; }

        public virtual HashSet<short> LuringItems
        {
            // The default set holds only 0 and is rebuilt on every read; subclasses override it to
            // supply their own ids.
            get { return new HashSet<short> { 0 }; }
        }

        public abstract IAgeableEntity CreateChild(IAgeableEntity ageableEntity);

        #region Overrides of Mob

        public override bool IsChild
        {
            get { return Age == null || Age.IsChild; }
        }

        public override int Maturity
        {
            get { return IsChild ? 1 : 0; }
        }

        #endregion 

        #endregion

        public virtual MapEntityUpdatedEvent CreateUpdatedEvent()
        {
            // The event carries the chunk position plus the position local to that chunk, with
            // Rotation.y and Rotation.x in that order. Maturity is filled in against the current
            // tick count.
            var localPosition = Chunk.ToLocalPosition(ChunkPosition, Position);
            var result = EventServiceFactory.CreateMapEntityUpdatedEvent(Id, SingleplayerEntityType, ChunkPosition, localPosition, Rotation.y, Rotation.x);
            EventServiceFactory.SpecifyHunger(result, Breeding.IsHunger);
            EventServiceFactory.SpecifyMaturity(result, this, ToolsService.TimeController.Ticks);
            EventServiceFactory.SpecifySkin(result, SkinId);

            return result;
        }

        public virtual void GrowingUp()
        {

        }

        #region Overrides of Mob

        public override void DamageEntity(float damage, pDamageType type, ISingleplayerEntity source = null)
        {
            base.DamageEntity(damage, type, source);
            // Base damage runs first, so breeding's in-love state is reset only if the entity is
            // still alive and enabled afterwards.
            if (IsAlive && Enabled)
            {
                Breeding.ResetInLove();
            }
        }

        #endregion

        #region Overrides of SingleplayerEntity

        public override void Disable()
        {
            base.Disable();
            Breeding.SetActive(false);
            Age.SetActive(false);
        }

        public override void Enable()
        {
            base.Enable();
            Breeding.SetActive(true);
            Age.SetActive(true);
        }

        public override void LoadEntity(LibNbt.Tags.NbtCompound entityTag)
        {
            base.LoadEntity(entityTag);
            Age.LoadFromNbt(entityTag);
            Breeding.LoadFromNbt(entityTag);
        }

        public override void WriteEntity(LibNbt.Tags.NbtCompound nbtCompound)
        {
            base.WriteEntity(nbtCompound);
            Breeding.SaveToNbt(nbtCompound.Tags);
            Age.SaveToNbt(nbtCompound.Tags);
        }

        protected override void OnLivingUpdate()
        {
            base.OnLivingUpdate();

            // The base living update runs even while disabled; only the component ticks are
            // skipped.
            if (!Enabled)
            {
                return;
            }

            Age.UpdateTick();
            Breeding.UpdateTick();
        }

        #endregion
    }
}
