/*
 * Spawner whose packs hold packSize mobs, all of the one entity type given at construction, each
 * cast to IMob. A size of zero or less leaves the pack empty.
 */
using Planet.Enums;
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Singleplayer.Physics;

namespace Planet.Service.Singleplayer.MobGenerator
{
	public class DefaultMobGenerator : MobGenerator
	{
		private readonly EntityType _type;

		public DefaultMobGenerator(ISingleplayerEntityFactory singleplayerEntityFactory,
			IEntityPhysicsService entityPhysicsService, EntityType type)
			: base(singleplayerEntityFactory, entityPhysicsService)
		{
			_type = type;
		}

		protected override void CreatePack(int packSize)
		{
			for (var i = 0; i < packSize; i++)
				MobsPack.Add((IMob) SingleplayerEntityFactory.CreateEntity(_type));
		}
	}
}
