/*
 * Tool item that stacks to one and wears out after 65 uses, with fixed offsets for how it is
 * dropped and how it is shown in the hand.
 */
using ProtoBuf;
using UnityEngine;

namespace Planet.Model.Map.Item.Data
{
    [ProtoContract(EnumPassthru = true)]
    public class ItemFishingRod : ItemTool
    {
        public override Vector3 DroppableItemOffset => new Vector3(0f, 0f, -0.5f);

        public override Vector3 HandViewItemCorrectionPosition => new Vector3(0.25f, 0, 0);

        /// <summary>
        /// Euler rotation applied to the in-hand view: -9 around X and -45 around Y.
        /// </summary>
        public override Vector3 HandViewItemCorrectionRotate => new Vector3(-9f, -45, 0);

        public override Vector3 HandViewItemCorrectionScale => new Vector3(1.5f, 1.5f, 1.5f);

        public ItemFishingRod(short id, int baseDamage, ToolMaterial toolMaterial) : base(id, baseDamage, toolMaterial)
        {
            MaxStackSize = 1;
            MaxDurability = 65;
        }
    }
}
