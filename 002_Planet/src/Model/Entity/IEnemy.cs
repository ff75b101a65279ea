/*
 * A named living map entity set up from an EnemyInfo through Initialize. Afterwards the held item,
 * sneaking, elytra activation and skin id stay settable. IsFriend, Name and IsEquipElytra are
 * read-only.
 */
using Planet.Model.Network.Multiplayer;

namespace Planet.Model.Entity
{
	public interface IEnemy : ILivingMapEntity, IMapEntity, IEntity
	{
		protocol.pItem CurrentItem
		{
			get;
			set;
		}
		EnemyInfo Info
		{
			get;
		}
		bool IsElytraActivated
		{
			get;
			set;
		}
		bool IsEquipElytra
		{
			get;
		}
		bool IsFriend
		{
			get;
		}
		bool IsHeadInWater
		{
			get;
		}
		bool IsSneaking
		{
			get;
			set;
		}
		string Name
		{
			get;
		}
		long SkinId
		{
			get;
			set;
		}
		void Initialize(EnemyInfo info);
	}
}
