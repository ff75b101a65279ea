/*
 * Maps the protocol's pDamageType to an IDamageSource through a read-only indexer.
 */
using pDamageType = protocol.pDamageType;
using Zenjector.Interface;

namespace Planet.Model.DamageSource
{
	public interface IDamageSourceLibrary : IReleasable
	{
		IDamageSource this[pDamageType damageType]
		{
			get;
		}
	}
}
