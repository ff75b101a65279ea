/*
 * Plant habitat kinds 0 to 6, matching EnumPlantType name for name.
 */
namespace Planet.Enums
{
    public enum PlantType
    {
        Plains = 0,
        Desert = 1,
        Beach = 2,
        Cave = 3,
        Water = 4,
        Nether = 5,
        Crop = 6
    }
}
