/*
 * Base for tools. The constructor fixes durability, a stack size of 1 and entity damage from the
 * tool material. Its overrides give a block speed of 1.0 and durability costs of 2 per entity hit
 * and 1 per block with nonzero hardness. Subclasses such as ItemSword replace these defaults.
 */
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Item.Data
{
    /// <summary>
    /// Item tool model represent
    /// </summary>
    public abstract class ItemTool : Item
    {
        /// <summary>
        /// Tool damage
        /// </summary>
        public virtual int Damage { get; private set; }

        /// <summary>
        /// Tool material represent
        /// </summary>
        public ToolMaterial ToolMaterial { get; private set; }

        #region Constructor

        protected ItemTool(short id, int baseDamage, ToolMaterial toolMaterial)
            : base(id)
        {
            ToolMaterial = toolMaterial;
            MaxDurability = toolMaterial.MaxDurability;
            MaxStackSize = 1;
            // For example, base damage 4 and a material DamageVsEntity of 3 give Damage 7.
            Damage = baseDamage + toolMaterial.DamageVsEntity;
        }

        #endregion

        public override int GetDamageVsEntity()
        {
            return Damage;
        }

        public override float GetStrengthVsBlock(Block.Block block)
        {
            return 1.0f;
        }

        public override bool HitEntity(ItemStack itemStack)
        {
            itemStack.DamageItem(2);
            return true;
        }

        public override bool OnBlockDestroyed(IMap map, ItemStack itemStack, byte id)
        {
            // Blocks whose hardness is within 0.000001 of zero cost no durability.
            if (!MathU.Approximately(map.GetBlock(id).BlockHardness, 0.0f, 0.000001f))
            {
                itemStack.DamageItem(1);
            }
            return true;
        }
    }
}
