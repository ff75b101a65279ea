/*
 * Contract for a HUD module. Initialize receives the game type, the controls view and the user
 * input service. Separate members expose ReadyFlags, a read-write shown flag and game menu
 * options.
 */
using Planet.Enums;
using Planet.Enums.View;
using Planet.Service.UserInput;
using Planet.View.Game.HUD.Controls;

namespace Planet.Controller.Game.HUD.Module
{
    public interface IHUDModule
    {
        ReadyFlags AllReadyFlags { get; }
        bool IsShown { get; set; }
        
        void Initialize(GameType gameType, IControlsView controlsView, IUserInputService userInputService);
        void SetGameMenuParameters(bool shouldShowChunkListButton, bool mapSupported);
    }
}
