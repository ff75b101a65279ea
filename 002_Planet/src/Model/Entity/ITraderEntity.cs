/*
 * A living map entity tied to a shop by a settable ShopId. It has a texture name, a maximum skin
 * index and a maximum look distance.
 */
namespace Planet.Model.Entity
{
	public interface ITraderEntity : ILivingMapEntity, IMapEntity, IEntity
	{
		int MaxSkinIndex
		{
			get;
		}
		int MaxSquareDistanceToLookObject
		{
			get;
		}
		int ShopId
		{
			get;
			set;
		}
		string TextureName
		{
			get;
		}
	}
}
