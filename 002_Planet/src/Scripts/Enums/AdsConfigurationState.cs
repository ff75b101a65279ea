/*
 * Ads configuration states, with Error as 0, then Downloaded, Default and DisabledByPurchase.
 */
namespace Planet.Scripts.Enums
{
    public enum AdsConfigurationState
	{
		Error = 0,
		Downloaded,
		Default,
		DisabledByPurchase
	}
}
