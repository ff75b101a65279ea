/*
 * Defines the bow as a single, non-stacking weapon with 385 durability and a raised hand pose
 * scaled by 2.5.
 */
using UnityEngine;

namespace Planet.Model.Map.Item.Data
{
    public class ItemBow : ItemWeapon
    {
        public override Vector3 HandViewItemCorrectionPosition => new Vector3(0, 0.3f, 0);

        public override Vector3 HandViewItemCorrectionScale => Vector3.one * 2.5f;

        public ItemBow(short id, ToolMaterial toolMaterial) : base(id, 1, toolMaterial)
        {
            MaxStackSize = 1;
            MaxDurability = 385;
        }
    }
}
