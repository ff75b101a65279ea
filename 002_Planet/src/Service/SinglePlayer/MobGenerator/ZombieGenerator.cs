/*
 * Fills each pack slot with a Zombie or a ZombieBaby. Random.Next(0, 100) yields 0 to 99, and only
 * 0 and 1 fail the > 1 test, so about 2 in 100 are babies.
 */
using Planet.Enums;
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Singleplayer.Physics;

namespace Planet.Service.Singleplayer.MobGenerator
{
	public class ZombieGenerator : MobGenerator
	{
		public ZombieGenerator(ISingleplayerEntityFactory singleplayerEntityFactory,
			IEntityPhysicsService entityPhysicsService)
			: base(singleplayerEntityFactory, entityPhysicsService)
		{
		}
		
		protected override void CreatePack(int packSize)
		{
			for (var i = 0; i < packSize; i++)
				if (Random.Next(0, 100) > 1)
					MobsPack.Add((IMob) SingleplayerEntityFactory.CreateEntity(EntityType.Zombie));
				else
					MobsPack.Add((IMob) SingleplayerEntityFactory.CreateEntity(EntityType.ZombieBaby));
		}
	}
}
