/*
 * Toolbox window contract with a Show call and a Closed event carrying a string, the same argument
 * type as IToolboxController.InputWindowClosed.
 */
using System;
using Planet.Controller.Game.Toolbox.CraftWindow;

namespace Planet.Controller.Game.Toolbox.SignWindow
{
    public interface ISignWindowController : IToolboxWindowController
    {
        event Action<string> Closed;
        
        void Show();
    }
}
