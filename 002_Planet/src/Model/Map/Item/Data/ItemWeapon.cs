/*
 * Tool subclass that only adds fixed display corrections: rotation for the dropped item, and
 * position, rotation and a scale of (2, 2, 2) for the item held in view. Damage and durability
 * come from ItemTool with the given base damage.
 */
using UnityEngine;

namespace Planet.Model.Map.Item.Data
{
    public class ItemWeapon : ItemTool
    {
        public override Vector3 DroppableItemCorrectionRotate
        {
            get { return new Vector3(-30f, -100f, -180f); }
        }

        public override Vector3 HandViewItemCorrectionPosition
        {
            get { return new Vector3(0, -0.3f, 0); }
        }

        public override Vector3 HandViewItemCorrectionRotate
        {
            get { return new Vector3(-75f, 125f, 180f); }
        }

        public override Vector3 HandViewItemCorrectionScale
        {
            get { return Vector3.one * 2f; }
        }

        #region Constructor

        public ItemWeapon(short id, int baseDamage, ToolMaterial toolMaterial)
            : base(id, baseDamage, toolMaterial)
        {
        }
    }

    #endregion
}
