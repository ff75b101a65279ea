using Planet.Enums;
using Planet.Model.Map;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;

namespace Planet.Model.Singleplayer.Entity.Mobs {
	/// <summary>
	/// Turkey takes all behaviour from AgeableEntity and only sets its size and type.
	/// </summary>
	public class Turkey : AgeableEntity, ITurkey {
		public Turkey(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ILivingEntityCompositor compositor)
			: base(map, toolsService, mobAiTaskFactory, compositor) { }

		public override float Height => 1f;
		public override float Width => 0.8f;
		public override EntityType EntityType => EntityType.Turkey;
	}
}
