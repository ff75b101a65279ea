/*
 * Survival variant of the players list controller. It takes the same services in a different
 * constructor order and passes them straight to the base. It changes only the game type, from
 * Creative to Survival, and all window behaviour comes from the base class.
 */
using JetBrains.Annotations;
using Planet.Controller.Shared.AdsTools;
using Planet.Enums;
using Planet.Model.Options;
using Planet.Model.View;
using Planet.Service.EntityPool;
using Planet.View;
using Planet.View.Game.Windows.ListWindows.PlayersListWindowView;

namespace Planet.Controller.Game.Windows.ListWindows.PlayersList
{
    internal class SurvivalPlayersListWindowController : PlayersListWindowController
    {
        protected override GameType Type => GameType.Survival;

        public SurvivalPlayersListWindowController(
            IViewStack viewStack,
            [NotNull] IViewModelFactory viewModelFactory,
            [NotNull] IEntityPoolService entityPoolService, 
            [NotNull] IPlayersListWindowView view, [NotNull] IAccount account, [NotNull] IAdsToolsController adsToolsController) : base(viewStack, adsToolsController, view, entityPoolService, viewModelFactory, account)
        {

        }
    }
}
