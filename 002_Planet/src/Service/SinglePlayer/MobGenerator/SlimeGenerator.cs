/*
 * Spawner for the one slime type given at construction. Each slime gets a random size from
 * UnityEngine.Random.Range(1, 4), whose integer form excludes the maximum, so the size is 1 to 3.
 * Its facing angle comes from the System.Random field in the base class.
 */
using Planet.Enums;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Mobs;
using Planet.Service.Singleplayer.Physics;
using Planet.Tools.Extensions;
using UnityEngine;

namespace Planet.Service.Singleplayer.MobGenerator
{
	public class SlimeGenerator : MobGenerator
	{
		private readonly EntityType _type;

		public SlimeGenerator(ISingleplayerEntityFactory singleplayerEntityFactory,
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

		protected override void InitializeCurrentMob(bool isSurvival)
		{
			var slime = (ISlime) MobsPack[CurrentIndex];
			slime.SlimeSize = UnityEngine.Random.Range(1, 4);

			slime.Initialize(
				MapEntityIdGenerator.NextId,
				slime.Position,
				Random.Next(-180, 180),
				_type.ToPType(),
				isSurvival);
		}
	}
}
