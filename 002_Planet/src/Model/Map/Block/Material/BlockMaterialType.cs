/*
 * Numbers block material kinds with explicit values from 0 to 31, one value per member and no
 * gaps.
 */
namespace Planet.Model.Map.Block.Material
{
    public enum BlockMaterialType
    {
        /// <summary>
        /// Air is 0, the default value of the enum, so an unassigned BlockMaterialType reads as
        /// Air.
        /// </summary>
        Air = 0,
        Grass = 1,
        Ground = 2,
        Wood = 3,
        Rock = 4,
        Iron = 5,
        Anvil = 6,
        Water = 7,
        Lava = 8,
        Portal = 9,    
        Leaves = 10,
        Plants = 11,
        Vine = 12,
        Sponge = 13,
        Cloth = 14,
        Fire = 15,
        Sand = 16,
        Circuits = 17,
        Glass = 18,
        RedStoneLight = 19,
        Tnt = 20,
        Coral = 21,
        Unused = 22,
        Ice = 23,
        Snow = 24,
        CraftedSnow = 25,
        Cactus = 26,
        Clay = 27,
        DragonEgg = 28,
        Cake = 29,
        Web = 30,
        Piston = 31
    }
}
