/*
 * Biome identifiers whose numbers are fixed by explicit assignments; each member without one
 * counts up by one from the member before it.
 */
namespace Planet.Scripts.Enums
{
    // ReSharper disable once InconsistentNaming
    public enum BiomeType
    {
        Ocean = 0,
        Plains,
        Desert,
        ExtremeHill,
        Forest,
        Taiga,
        Swamp,
        River,
        /// <summary>
        /// Values 8 to 11 are skipped; IcePlains is 12 and IceMountains 13, then 14 and 15 are
        /// skipped before Beach at 16, and counting runs on to MesaPlateau at 39.
        /// </summary>
        IcePlains = 12,
        IceMountains,
        Beach = 16,
        DesertHills,
        ForestHills,
        TaigaHills,
        ExtremeJungleHills,
        Jungle,
        JungleHills,
        JungleEdge,
        DeepOcean,
        StoneBeach,
        ColdBeach,
        BirchForest,
        BirchForestHills,
        RoofedForest,
        ColdTaiga,
        ColdTaigaHills,
        MegaTaiga,
        MegaTaigaHills,
        ExtremeHillPlus,
        Savanna,
        Plateau,
        Mesa,
        MesaPlateauF,
        MesaPlateau,
        /// <summary>
        /// Each variant from here equals its base biome plus 128: Plains 1 gives SunflowerPlains
        /// 129, IcePlains 12 gives IcePlainsSpikes 140, and Mesa 37 gives MesaBryce 165.
        /// </summary>
        SunflowerPlains = 129,
        DesertM,
        ExtremeHillM = 131,
        FlowerForest = 132,
        TaigaM,
        SwampM,
        IcePlainsSpikes = 140,
        JungleM = 149,
        JungleEdgeM = 151,
        BirchForestM = 155,
        BirchForestMHills,
        RoofedForestM,
        ColdTaigaM,
        MegaSpruceTaiga = 160,
        MegaSpruceTaigaHills,
        ExtremeHillPlusM,
        SavannaM,
        PlateauM,
        MesaBryce,
        MesaPlateauFM,
        MesaPlateauM
    }
}
