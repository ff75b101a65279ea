/*
 * Egg item that differs from the base Item only by stacking to at most 16.
 */
using ProtoBuf;

namespace Planet.Model.Map.Item.Data
{
    [ProtoContract(EnumPassthru = true)]
    public class ItemEgg : Item
    {
        public ItemEgg(short id) : base(id)
        {
            MaxStackSize = 16;
        }
    }
}
