/*
 * Fills each pack slot with a ZombiePigman or a ZombiePigmanBaby. Random.Next(0, 100) yields 0 to
 * 99, and values 0 to 5 fail the > 5 test, so about 6 in 100 are babies.
 */
using Planet.Enums;
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Singleplayer.Physics;

namespace Planet.Service.Singleplayer.MobGenerator
{
	public class ZombiePigmanGenerator : MobGenerator
	{
		public ZombiePigmanGenerator(ISingleplayerEntityFactory singleplayerEntityFactory,
			IEntityPhysicsService entityPhysicsService)
			: base(singleplayerEntityFactory, entityPhysicsService)
		{
		}
		
		protected override void CreatePack(int packSize)
		{
			for (var i = 0; i < packSize; i++)
				if (Random.Next(0, 100) > 5)
					MobsPack.Add((IMob) SingleplayerEntityFactory.CreateEntity(EntityType.ZombiePigman));
				else
					MobsPack.Add((IMob) SingleplayerEntityFactory.CreateEntity(EntityType.ZombiePigmanBaby));
		}
	}
}
