/*
 * Gives mobs an IsAngry flag that turns on when a player becomes their attack target. The flag is
 * saved and loaded as the "Angry" NBT short, and these mobs may spawn at light levels 1 to 15.
 */
using LibNbt.Tags;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;
using protocol;
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.Entity
{
    public abstract class PassiveMob : Mob, IPassiveMob
    {
        protected PassiveMob(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, compositor) { }

        public override ILivingEntity AttackTarget
        {
            set
            {
                // Only the setter is overridden. A player target turns anger on, while a
                // non-player or null target leaves IsAngry as it was.
                if (value is ISingleplayerPlayer)
                {
                    IsAngry = true;
                }
                base.AttackTarget = value;
            }
        }

        public virtual bool IsAngry { get; set; }

        public override int GetMaxRequiredSpawnLight()
        {
            return 15;
        }

        public override int GetMinRequiredSpawnLight()
        {
            return 1;
        }

        public override void LoadEntity(NbtCompound entityTag)
        {
            base.LoadEntity(entityTag);

            // The short tag is compared with eBool.True, so any other stored value loads as not
            // angry.
            IsAngry = entityTag.Get<NbtShort>("Angry").Value == (byte) eBool.True;
        }

        public override void WriteEntity(NbtCompound nbtCompound)
        {
            base.WriteEntity(nbtCompound);

            nbtCompound.Tags.Add(new NbtShort("Angry", (byte) (IsAngry ? eBool.True : eBool.False)));
        }
    }
}
