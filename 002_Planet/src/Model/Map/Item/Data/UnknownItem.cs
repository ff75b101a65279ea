/*
 * Plain item with only an id, shown in the inventory as a flat icon, with all other behavior taken
 * from Item.
 */
using Planet.Enums;

namespace Planet.Model.Map.Item.Data
{
    public class UnknownItem : Item
    {
        public override InventoryBlockType InventoryBlockType
        {
            get { return InventoryBlockType.Flat; }
        }

        #region Constructor

        public UnknownItem(short id) : base(id)
        {
        }

        #endregion
    }
}
