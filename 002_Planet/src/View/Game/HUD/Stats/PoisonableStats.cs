/*
 * Builds the full and half sprite names from SpritePrefix, adding "-hl" and then "-poisoned", and
 * passes them with the "-empty" name to the base SetValue.
 */
using Planet.Service.Localization;
using Zenjector;

namespace Planet.View.Game.HUD.Stats
{
	public abstract class PoisonableStats : AnimatingStatsBase, IPoisonableStatsBase
	{
		protected bool IsPoisoned;

		protected PoisonableStats(TestableGameObject obj, string spritePrefix, ILocalizationService localizationService) : base(obj, spritePrefix, localizationService)
		{
		}

		public void SetValue(int val, bool highLighted, bool isPoisoned = false)
		{
			IsPoisoned = isPoisoned;

			string fullVar = SpritePrefix + "-full";
			string halfVar = SpritePrefix + "-half";

			// Suffixes always come in this order, so a highlighted poisoned value with prefix P
			// uses "P-full-hl-poisoned" and "P-half-hl-poisoned".
			if (highLighted)
			{
				fullVar += "-hl";
				halfVar += "-hl";
			}

			if (IsPoisoned)
			{
				fullVar += "-poisoned";
				halfVar += "-poisoned";
			}

			SetValue(val, fullVar, halfVar, SpritePrefix + "-empty");
		}
	}
}
