/*
 * Abstract base for mobs that adds an abstract name and type; item use defaults to Hit, and
 * ToString returns Name.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Item;

namespace Planet.Model.Entity
{
    public abstract class MobEntity : LivingMapEntity, IMobEntity
    {
        public abstract string Name { get; }
        public abstract MobType Type { get; }

        protected MobEntity(IMap map) : base(map)
        {
        }

        /// <summary>
        /// The stack is not read here, so any stack, even null, gives Hit unless a subclass
        /// overrides this method.
        /// </summary>
        public virtual ApplyItemStackResult ApplyItemStack(ItemStack itemStack)
        {
            return  ApplyItemStackResult.Hit;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
