/*
 * Holds a fixed table of tool materials, each with a mining level, maximum durability, mining
 * efficiency and damage against entities. The static constructor creates the instances before
 * first use. AllToolMaterials lists five of them.
 */
namespace Planet.Model.Map.Item
{
    public class ToolMaterial
    {
        public static readonly ToolMaterial[] AllToolMaterials;
        public static readonly ToolMaterial Custom;
        public static readonly ToolMaterial Emerald;
        public static readonly ToolMaterial Gold;
        public static readonly ToolMaterial Iron;
        public static readonly ToolMaterial Stone;
        public static readonly ToolMaterial Wood;

        public int DamageVsEntity { get; private set; }
        public float EfficiencyOnProperMaterial { get; private set; }
        public short MaxDurability { get; private set; }
        public int MiningLevel { get; private set; }
        public string Name { get; private set; }

        static ToolMaterial()
        {
            Wood = new ToolMaterial(0, 59, 2f, 0, 15, "Wood");
            Stone = new ToolMaterial(1, 131, 4f, 1, 5, "Stone");
            Iron = new ToolMaterial(2, 250, 6f, 2, 14, "Iron");
            Emerald = new ToolMaterial(3, 1561, 8f, 3, 10, "Emerald");
            // Same mining level as Wood and the lowest durability, 32, but the highest efficiency,
            // 12.
            Gold = new ToolMaterial(0, 32, 12f, 0, 22, "Gold");
            // All numeric values are zero.
            Custom = new ToolMaterial(0, 0, 0f, 0, 0, "Custom");
            // Order is Wood, Stone, Iron, Emerald, Gold; Custom is left out.
            AllToolMaterials = new[] {Wood, Stone, Iron, Emerald, Gold};
        }

        public ToolMaterial(short miningLevel, short maxDurability, float efficiencyOnProperMaterial, int damageVsEntity, int enchantability, string name)
        {
            MiningLevel = miningLevel;
            EfficiencyOnProperMaterial = efficiencyOnProperMaterial;
            MaxDurability = maxDurability;
            DamageVsEntity = damageVsEntity;
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
