/*
 * Fireball item with no behaviour of its own beyond the base Item constructor.
 */
using ProtoBuf;

namespace Planet.Model.Map.Item.Data
{
    [ProtoContract(EnumPassthru = true)]
    public class ItemFireball : Item
    {
        public ItemFireball(short id) : base(id)
        {
        }
    }
}
