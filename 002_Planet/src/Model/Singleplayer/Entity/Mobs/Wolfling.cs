/*
 * Defines a wolf child that uses half the wolf's size and reports EntityType.Wolfling while
 * IsChild holds, and otherwise behaves as its Wolf base.
 */
using Planet.Enums;
using Planet.Model.Map;
using Planet.Service.Singleplayer;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;

namespace Planet.Model.Singleplayer.Entity.Mobs {
	public class Wolfling : Wolf, IWolfling {
		public Wolfling(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ILivingEntityCompositor compositor, ISingleplayerEntityFactory singleplayerEntityFactory)
			: base(map, toolsService, mobAiTaskFactory, compositor, singleplayerEntityFactory) { }

		public override float Height => !IsChild ? base.Height : 0.425f;

		public override float Width => !IsChild ? base.Width : 0.3f;

		public override EntityType EntityType => !IsChild ? base.EntityType : EntityType.Wolfling;

		/// <summary>
		/// The old task list is discarded and AI is reinstalled for the mode saved in IsSurvival,
		/// so the tasks are rebuilt from scratch.
		/// </summary>
		public override void GrowingUp() {
			Tasks = new EntityAITasks();
			InitializeAI(IsSurvival);
		}
	}
}
