/*
 * Maps each protocol damage type to a damage source built from a key string, and resolves unlisted
 * types to the CUSTOM entry. The table is filled once in the constructor and emptied by Release.
 */
using Planet.Tools.Extensions;
using static Planet.Tools.Extensions.EnumExtensions;
using protocol;
using System.Collections.Generic;
using Zenjector.Interface;

namespace Planet.Model.DamageSource
{
	public class DamageSourceLibrary : IDamageSourceLibrary
	{
		/// <summary>
		/// Filled only in the constructor. Add throws on a repeated key, so each type is listed
		/// once.
		/// </summary>
		private readonly Dictionary<pDamageType, IDamageSource> _damageSourceTable = new Dictionary<pDamageType, IDamageSource>(new DamageTypeComparer());

		public DamageSourceLibrary()
		{
			_damageSourceTable.Add(pDamageType.CACTUS, new DamageSource("CACTUS"));
			_damageSourceTable.Add(pDamageType.DROWN, new DamageSource("DROWN"));
			_damageSourceTable.Add(pDamageType.FALL, new DamageSource("FALL"));
			_damageSourceTable.Add(pDamageType.FIRE, new DamageSource("FIRE"));
			_damageSourceTable.Add(pDamageType.HIT, new DamageSource("HIT"));
			_damageSourceTable.Add(pDamageType.IN_WALL, new DamageSource("IN_WALL"));
			_damageSourceTable.Add(pDamageType.LAVA, new DamageSource("LAVA"));
			_damageSourceTable.Add(pDamageType.POISONED, new DamageSource("POISONED"));
			_damageSourceTable.Add(pDamageType.POTION, new DamageSource("POTION"));
			_damageSourceTable.Add(pDamageType.SHOT, new DamageSource("SHOT"));
			_damageSourceTable.Add(pDamageType.STARVE, new DamageSource("STARVE"));
			_damageSourceTable.Add(pDamageType.SUICIDE, new DamageSource("SUICIDE"));
			_damageSourceTable.Add(pDamageType.EXPLOSION, new DamageSource("EXPLOSION"));
			// Each of these four types gets its own source instance, all with the shared
			// UNKNOWN_DAMAGE key.
			_damageSourceTable.Add(pDamageType.ALTERNATIVE_EXPLOSION, new DamageSource("UNKNOWN_DAMAGE"));
			_damageSourceTable.Add(pDamageType.BLOCK, new DamageSource("UNKNOWN_DAMAGE"));
			_damageSourceTable.Add(pDamageType.NONE, new DamageSource("UNKNOWN_DAMAGE"));
			_damageSourceTable.Add(pDamageType.CUSTOM, new DamageSource("UNKNOWN_DAMAGE"));
		}

		public IDamageSource this[pDamageType damageType]
		{
			get
			{
				// Any pDamageType value not added above resolves to the UNKNOWN_DAMAGE source
				// stored under CUSTOM.
				if (!_damageSourceTable.ContainsKey(damageType))
				{
					return _damageSourceTable[pDamageType.CUSTOM];
				}
				else
				{
					return _damageSourceTable[damageType];
				}

			}
		}
		
		/// <summary>
		/// After this call every lookup throws KeyNotFoundException, because the CUSTOM fallback is
		/// gone too. It returns null, not a list.
		/// </summary>
		public IList<IReleasable> Release()
		{
			_damageSourceTable.Clear();
			return null;
		}
	}
}
