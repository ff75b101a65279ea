/*
 * A cow variant that, while IsChild holds, uses a 0.8 by 0.8 size, reports the Calf entity type
 * and runs its own child AI. The child AI covers swimming, panic, tempting, following a parent,
 * wandering, watching players and idling. GrowingUp swaps in a fresh task list and runs the Cow's
 * AI setup. The size and type overrides still follow IsChild, so once the age counter ends they
 * fall back to the Cow's values.
 */
using Planet.Enums;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;
using UnityEngine;
using IMap = Planet.Model.Map.IMap;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public class Calf : Cow, ICalf
    {
        public Calf(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ISingleplayerEntityFactory singleplayerEntityFactory, ILivingEntityCompositor compositor)
            : base(map, toolsService, mobAiTaskFactory,  singleplayerEntityFactory, compositor)
        {
        }

        public override float Height => IsChild ? 0.8f : base.Height;

        public override float Width => IsChild ? 0.8f : base.Width;

        public override EntityType EntityType => IsChild ? Enums.EntityType.Calf : base.EntityType;

        public override void GrowingUp()
        {
            // A new task list discards every child task. Calling base.InitializeAI directly skips
            // this class's override, so the Cow's adult tasks are added instead of the child set
            // again.
            Tasks = new EntityAITasks();
            base.InitializeAI();
        }

        protected override void InitializeAI()
        {
            Tasks.AddTask(0, MobAiTaskFactory.CreateEntityAISwimming().Initialize(this));
            Tasks.AddTask(1, MobAiTaskFactory.CreateEntityAIPanic().Initialize(this));
            Tasks.AddTask(3, MobAiTaskFactory.CreateEntityAITempt().Initialize(this, false));
            Tasks.AddTask(4, MobAiTaskFactory.CreateEntityAIFollowParent().Initialize(this));
            // Wander is given an extra argument of 120 that the adult Cow setup does not show
            // here.
            Tasks.AddTask(5, MobAiTaskFactory.CreateEntityAIWander().Initialize(this, 120));
            Tasks.AddTask(6,
                MobAiTaskFactory.CreateEntityAIWatchClosest().Initialize(this, typeof(ISingleplayerPlayer), 6f));
            Tasks.AddTask(7, MobAiTaskFactory.CreateEntityAILookIdle().Initialize(this));
        }
    }
}
