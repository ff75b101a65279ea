/*
 * A map entity carrying an ItemStack, with a fixed 0.3 by 0.3 size; Item is read through that
 * stack.
 */
using Planet.Model.Map.Item;
using ProtoBuf;
using ProtoBuf.Meta;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    public class DroppableItem : MapEntity, IDroppableItem
    {
        public DroppableItem(IMap map) : base(map)
        {
        }

        /// <summary>
        /// Reading Item throws NullReferenceException while ItemStack is still null.
        /// </summary>
        public Item Item => ItemStack.Item;
        public ItemStack ItemStack { get; set; }

        public override float Height => 0.3f;

        public override float Width => 0.3f;
    }
}
