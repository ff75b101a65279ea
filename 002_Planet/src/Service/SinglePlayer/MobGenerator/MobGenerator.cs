/*
 * Base for spawners that build a list of mobs, hand them out one at a time through a cursor, and
 * then set each one up or return it. Callers run CreateMobPack, then call GetMob until it returns
 * null. InitMob and ReleaseMob are called only after GetMob has returned a mob, because both act
 * on the entry at CurrentIndex.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Environment;
using Planet.Model.Singleplayer.Entity;
using Planet.Service.Singleplayer.Physics;
using Planet.Tools.Extensions;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.MobGenerator
{
	public abstract class MobGenerator : IMobGenerator, IReleasable
	{
		protected int CurrentIndex;

		protected IEntityPhysicsService EntityPhysicsService;
		protected IEnvironmentController EnvironmentController;

		protected List<IMob> MobsPack = new List<IMob>();
		protected Random Random = new Random();

		protected ISingleplayerEntityFactory SingleplayerEntityFactory;

		protected MobGenerator(ISingleplayerEntityFactory singleplayerEntityFactory,
			IEntityPhysicsService entityPhysicsService)
		{
			SingleplayerEntityFactory = singleplayerEntityFactory;
			EntityPhysicsService = entityPhysicsService;
		}

		public virtual void CreateMobPack(int packSize)
		{
			// The cursor starts at −1 so that the first GetMob lands on index 0.
			CurrentIndex = -1;
			MobsPack.Clear();
			CreatePack(packSize);
		}

		public virtual IMob GetMob()
		{
			CurrentIndex++;

			return CurrentIndex < MobsPack.Count ? MobsPack[CurrentIndex] : null;
		}

		public virtual void InitMob(bool isSurvival)
		{
			var mob = MobsPack[CurrentIndex];
			InitializeCurrentMob(isSurvival);
			EntityPhysicsService.AddEntity(mob);
		}

		public void ReleaseMob()
		{
			var mob = MobsPack[CurrentIndex];
			MobsPack.Remove(mob);
			SingleplayerEntityFactory.Release(mob);
			// Removing a mob shifts the later ones down a slot. Stepping the cursor back makes the
			// next GetMob return the mob that moved into this slot.
			CurrentIndex--;
		}

		public void SetEnvironmentController(IEnvironmentController environmentController)
		{
			EnvironmentController = environmentController;
		}

		public virtual IList<IReleasable> Release()
		{
			EntityPhysicsService = null;
			EnvironmentController = null;

			return new List<IReleasable>();
		}

		protected abstract void CreatePack(int packSize);

		protected virtual void InitializeCurrentMob(bool isSurvival)
		{
			var mob = MobsPack[CurrentIndex];
			// The facing angle comes from Random.Next(-180, 180), whose upper bound is exclusive,
			// so it ranges from −180 to 179.
			mob.Initialize(
				MapEntityIdGenerator.NextId,
				mob.Position,
				Random.Next(-180, 180),
				mob.EntityType.ToPType(),
				isSurvival);
		}
	}
}
