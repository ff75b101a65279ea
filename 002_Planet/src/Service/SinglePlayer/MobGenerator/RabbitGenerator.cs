/*
 * Builds a rabbit family: one adult Rabbit first, then packSize − 1 RabbitChild entities with
 * GrowingAge set to 24000. A pack size of 3 gives one adult and two young; a size of 1 or less
 * gives only the adult.
 */
using Planet.Enums;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Mobs;
using Planet.Service.Singleplayer.Physics;

namespace Planet.Service.Singleplayer.MobGenerator
{
	public class RabbitGenerator : MobGenerator
	{
		public RabbitGenerator(ISingleplayerEntityFactory singleplayerEntityFactory,
			IEntityPhysicsService entityPhysicsService)
			: base(singleplayerEntityFactory, entityPhysicsService)
		{
		}
		
		protected override void CreatePack(int packSize)
		{
			MobsPack.Add((IMob) SingleplayerEntityFactory.CreateEntity(EntityType.Rabbit));

			for (var i = 0; i < packSize - 1; i++)
			{
				var child = (IRabbitChild) SingleplayerEntityFactory.CreateEntity(EntityType.RabbitChild);
				child.Age.GrowingAge = 24000;
				
				MobsPack.Add((IMob) child);
			}
		}
	}
}
