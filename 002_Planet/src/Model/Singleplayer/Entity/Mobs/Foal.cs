/*
 * Models the foal as a Horse with a smaller body, 1.3 high and 0.8 wide. Every constructor
 * argument goes straight to Horse, and all other behaviour is inherited.
 */
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Singleplayer.AITask;
using Planet.Service.Singleplayer.Components;
using Planet.Service.Tools;

namespace Planet.Model.Singleplayer.Entity.Mobs
{
    public class Foal : Horse, IFoal
    {
        #region Constructors

        public Foal(
            Model.Map.IMap map,
            IToolsService toolsService,
            IMobAITaskFactory mobAiTaskFactory,
            ISingleplayerEntityFactory singleplayerEntityFactory,
            ILivingEntityCompositor compositor) : base(map, toolsService, mobAiTaskFactory, singleplayerEntityFactory, compositor)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Fixed values that don't depend on age.
        /// </summary>
        public override float Height => 1.3f;
        public override float Width => 0.8f;

        #endregion
    }
}
