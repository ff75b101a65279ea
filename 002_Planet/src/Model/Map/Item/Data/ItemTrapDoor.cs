/*
 * Trapdoor item placed through ItemBlock and shown in the inventory as a cube.
 */
using Planet.Enums;
using Planet.Model.Map.Block;

namespace Planet.Model.Map.Item.Data
{
    /// <summary>
    /// Tapdoor item model representation
    /// </summary>
    public class ItemTrapDoor : ItemBlock
    {
        public override InventoryBlockType InventoryBlockType
        {
            get { return InventoryBlockType.Cube; }
        }

        #region Constructor

        public ItemTrapDoor(short id, IBlockSet blockSet) : base(id, blockSet)
        {
        }

        #endregion
    }
}
