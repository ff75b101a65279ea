/*
 * Turns a damage type key into two localized texts from the DamageType section. The key itself
 * gives the death message, and the key prefixed with DEATH_ gives the player-dead message, so FALL
 * looks up DEATH_FALL.
 */
using Planet.Model.Common;
using Planet.Tools;

namespace Planet.Model.DamageSource
{
    public class DamageSource : IDamageSource
    {
        private readonly string _damageType;

        public DamageSource(string damageType)
        {
            _damageType = damageType;
        }

        public string DeathMessage
        {
            get
            {
                return LanguageWrapper.Get(_damageType, "DamageType");
            }
        }

        public string PlayerDeadMessage
        {
            get
            {
                return LanguageWrapper.Get("DEATH_" + _damageType, "DamageType");
            }
        }
    }
}
