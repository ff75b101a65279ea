/*
 * Defines a turkey as a plain ageable entity with a fixed size, four health points and its own
 * entity type. For breeding, CreateChild asks the injected entity factory for a new turkey.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;

namespace Planet.Model.Singleplayer.Entity.Mobs {
	public class Turkey : AgeableEntity, ITurkey {
		protected readonly ISingleplayerEntityFactory SingleplayerEntityFactory;

		public Turkey(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ISingleplayerEntityFactory singleplayerEntityFactory, ILivingEntityCompositor compositor)
			: base(map, toolsService, mobAiTaskFactory, compositor) {
			SingleplayerEntityFactory = singleplayerEntityFactory;
		}

		public override float Height => 1f;
		public override float Width => 0.8f;
		public override float MaxHealth => 4;
		public override EntityType EntityType => EntityType.Turkey;

		/// <summary>
		/// The cast throws InvalidCastException if the factory returns something that is not an
		/// IAgeableEntity.
		/// </summary>
		public override IAgeableEntity CreateChild(IAgeableEntity ageableEntity) {
			// No young turkey type exists: the child is a turkey, whatever the partner.
			return (IAgeableEntity)SingleplayerEntityFactory.CreateEntity(EntityType.Turkey);
		}
	}
}
