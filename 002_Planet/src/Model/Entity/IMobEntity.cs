/*
 * A living map entity with a name and MobType. ApplyItemStack reacts to an item stack and reports
 * the outcome as ApplyItemStackResult.
 */
using Planet.Enums;
using Planet.Model.Map.Item;

namespace Planet.Model.Entity
{
	public interface IMobEntity : ILivingMapEntity, IMapEntity, IEntity
	{
		string Name
		{
			get;
		}
		MobType Type
		{
			get;
		}
		ApplyItemStackResult ApplyItemStack(ItemStack itemStack);
	}
}
