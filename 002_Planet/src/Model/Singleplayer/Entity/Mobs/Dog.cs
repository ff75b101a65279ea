/*
 * Abstract base for dog-like mobs that fixes their size at 1.2 high and 0.9 wide.
 */
using LibNbt.Tags;
using Planet.Enums;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;
using Planet.Tools.Map;
using protocol;
using UnityEngine;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public abstract class Dog : Mob, IDog
    {
        public Dog(
            Model.Map.IMap map,
            IToolsService toolsService,
            IMobAITaskFactory mobAiTaskFactory,
            ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, compositor)
        {
            // MaxHealth is virtual, so the value read here is whatever the most derived type
            // reports.
            Health = MaxHealth;
        }

        public override float Height
        {
            get { return 1.2F; }
        }

        public override float Width
        {
            get { return 0.9F; }
        }
    }
}
