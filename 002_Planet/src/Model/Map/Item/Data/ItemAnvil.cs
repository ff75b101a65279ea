/*
 * Marks the anvil block item as InventoryBlockType.Other but gives it the half-block drop offset
 * and hand position that ItemBlock uses only for cubes.
 */
using Planet.Enums;
using Planet.Model.Map.Block;
using UnityEngine;

namespace Planet.Model.Map.Item.Data
{
    public class ItemAnvil : ItemBlock
    {
        public override InventoryBlockType InventoryBlockType => InventoryBlockType.Other;

        public override Vector3 DroppableItemOffset => new Vector3(-0.5f, 0.9f, -0.5f);

        public override Vector3 HandViewItemCorrectionPosition => new Vector3(-0.5f, -0.5f, -0.5f);

        public ItemAnvil(short id, IBlockSet blockSet) : base(id, blockSet) { }
    }
}
