/*
 * Specializes the HUD module for single-player games: it removes the Chat flag from the ready
 * flags it reports and ignores game menu parameters.
 */
using Planet.Controller.Game.GameMenu;
using Planet.Enums.View;
using Planet.View.UIRootInheritor;

namespace Planet.Controller.Game.HUD.Module
{
    internal class SingleplayerHUDModule : HUDModule
    {
        public SingleplayerHUDModule(IViewControllerFactory viewControllerFactory, IUIRootInheritor uiRootInheritor, IGameMenuController gameMenuController) :
            base(viewControllerFactory, uiRootInheritor, gameMenuController)
        {
        }
        
        public override ReadyFlags AllReadyFlags => base.AllReadyFlags & (~ReadyFlags.Chat);
        
        /// <summary>
        /// The body is empty, so the base handling of these parameters never runs for this module.
        /// </summary>
        public override void SetGameMenuParameters(bool shouldShowChunkListButton, bool mapSupported)
        {
        }
    }
}
