/*
 * Passes the enum member's name and the "Biomes" category to LanguageWrapper.Get to get the
 * biome's localized text.
 */
namespace Planet.Scripts.Enums
{
	using Planet.Tools;

	public static class BiomeTypeExtension
	{
		public static string ToLocalizedString(this BiomeType biomeType)
		{
			return LanguageWrapper.Get(biomeType.ToString(), "Biomes");
		}
	}
}
