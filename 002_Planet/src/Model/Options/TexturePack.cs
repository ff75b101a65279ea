/*
 * Lists the selectable texture packs, with Default as the zero value, so an unset field reads as
 * Default.
 */
namespace Planet.Model.Options
{
	public enum TexturePack
	{
		Default,
		Medieval,
		Modern,
		Technology,
		Tron
	}
}
