/*
 * World generator choice: flat terrain (0) or caves and wood (1).
 */
namespace Planet.Enums
{
    public enum GeneratorType
    {
        Flat = 0,
        CavesAndWood = 1
    }
}
