/*
 * Tutorial variant that keeps every base behavior unchanged and only forwards its services to
 * GPCModule. Game type checks, empty hooks and the respawn dialog all work as they do in the base
 * class.
 */
using Planet.Controller.Entity;
using Planet.Controller.Shared.Spinner;
using Planet.Service.ModalWindowsService;
using Planet.Service.Network;
using Planet.Service.Survival;

namespace Planet.Controller.Game.Module
{
    internal class TutorialGPCModule : GPCModule
    {
        #region Methods

        public TutorialGPCModule(ISpinnerController spinnerController, IProcessActionService processActionService, IPlayerController playerController, IEntityInteractionService entityInteractionService, IWindowsService windowsService)
            : base(spinnerController, playerController, entityInteractionService, windowsService, processActionService)
        {
        }

        #endregion
    }
}
