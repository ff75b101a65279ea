using Planet.Enums;
using Planet.Model.Map;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    /// <summary>
    /// A zombie pigman with half the body that never grows up and runs faster.
    /// </summary>
    public class ZombiePigmanBaby : ZombiePigman, IZombiePigmanBaby
    {
        public ZombiePigmanBaby(IMap map, IToolsService toolsService, IMobAITaskFactory mobAiTaskFactory, ILivingEntityCompositor compositor)
            : base(map, toolsService, mobAiTaskFactory, compositor)
        {
        }

        /// <summary>
        /// IsChild is fixed to true here, so no growth ever changes these sizes.
        /// </summary>
        public override float Height => 0.975F;
        public override float Width => 0.3F;
        public override bool IsChild => true;
        public override EntityType EntityType => EntityType.ZombiePigmanBaby;

        public override void Initialize(long id, Vector3 position, float rotation, pMapEntityType mapEntityType, bool isSurvival)
        {
            base.Initialize(id, position, rotation, mapEntityType, isSurvival);
            // Set after base.Initialize so it replaces the speed left by the zombie pigman setup.
            MoveSpeed = 0.35f;
        }
    }
}
