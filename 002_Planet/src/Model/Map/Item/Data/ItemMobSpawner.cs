/*
 * Mob spawner item with no behaviour of its own beyond the base Item constructor.
 */
using Planet.Enums;
using ProtoBuf;

namespace Planet.Model.Map.Item.Data
{
    [ProtoContract(EnumPassthru = true)]
    public class ItemMobSpawner : Item
    {
        public ItemMobSpawner(short id) : base(id)
        {
        }
    }
}
