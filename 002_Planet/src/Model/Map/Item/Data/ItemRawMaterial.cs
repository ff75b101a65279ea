/*
 * Plain item base for raw materials that adds nothing to Item; ItemDye builds on it.
 */
using ProtoBuf;

namespace Planet.Model.Map.Item.Data
{
    [ProtoContract(EnumPassthru = true)]
    public class ItemRawMaterial : Item
    {
        public ItemRawMaterial(short id) : base(id)
        {
        }
    }
}
