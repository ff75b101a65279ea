/*
 * Defines a fixed set of armor materials as static instances, each holding a durability
 * multiplier, four damage-reduction values, an enchantability value and a type tag. The private
 * constructor means no other class can create one. The indexer turns a material and an armor slot
 * into that piece's maximum durability.
 */
using Planet.Enums;

namespace Planet.Model.Map.Item.Data
{
    public class ArmorMaterial
    {
        public static ArmorMaterial Chain = new ArmorMaterial(15, new byte[] {2, 5, 4, 1}, 12, ArmorMaterialType.Chain);
        public static ArmorMaterial Diamond = new ArmorMaterial(33, new byte[] {3, 8, 6, 3}, 10, ArmorMaterialType.Diamond);
        public static ArmorMaterial Gold = new ArmorMaterial(7, new byte[] {2, 5, 3, 1}, 25, ArmorMaterialType.Gold);
        public static ArmorMaterial Iron = new ArmorMaterial(15, new byte[] {2, 6, 5, 2}, 9, ArmorMaterialType.Iron);
        public static ArmorMaterial Leather = new ArmorMaterial(5, new byte[] {1, 3, 2, 1}, 15, ArmorMaterialType.Leather);
        /// <summary>
        /// Zero factor and an all-zero reduction array, so every slot of this material gets a
        /// maximum durability of 0.
        /// </summary>
        public static ArmorMaterial Unknown = new ArmorMaterial(0, new byte[4], 1, ArmorMaterialType.Unknown);

        /// <summary>
        /// Casts the slot to int to index ItemArmor.MaxDamageArray and multiplies that entry by
        /// this material's factor; if the slot's entry were 11, Iron (factor 15) would give 165,
        /// truncated to short.
        /// </summary>
        public short this[ArmorType armorType] => (short) (ItemArmor.MaxDamageArray[(int) armorType] * MaxDamageFactor);

        /// <summary>
        /// Four values per material; the array passed to the constructor is kept and returned by
        /// reference.
        /// </summary>
        public byte[] DamageReductionAmountArray { get; private set; }
        public int Enchantability { get; private set; }
        public short MaxDamageFactor { get; private set; }
        public ArmorMaterialType Type { get; private set; }

        private ArmorMaterial(short maxDamageFactor, byte[] damageReductionAmountArray, int enchantability, ArmorMaterialType type)
        {
            MaxDamageFactor = maxDamageFactor;
            DamageReductionAmountArray = damageReductionAmountArray;
            Enchantability = enchantability;
            Type = type;
        }

        public enum ArmorMaterialType
        {
            Leather,
            Chain,
            Iron,
            Gold,
            Diamond,
            Unknown
        }
    }
}
