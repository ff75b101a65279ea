/*
 * A map entity that reports through IsInWater whether it is in water.
 */
namespace Planet.Model.Entity
{
	public interface IFishingHookEntity : IMapEntity, IEntity
	{
		bool IsInWater();
	}
}
