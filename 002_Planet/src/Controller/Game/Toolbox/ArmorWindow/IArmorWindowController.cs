/*
 * Toolbox window contract that toggles a player renderer and refreshes the weapon it shows.
 */
using System;
using Planet.View.Shared.ToolButton;
using Planet.Controller.Game.Toolbox.CraftWindow;

namespace Planet.Controller.Game.Toolbox.ArmorWindow
{
    public interface IArmorWindowController : IToolboxWindowController
    {
        /// <summary>
        /// Has the same IToolButton shape as ArmorChanged on ISurvivalHUDController and
        /// ISurvivalToolboxController.
        /// </summary>
        event Action<IToolButton> ArmorChanged;
        void EnablePlayerRenderer(bool state);
        void UpdateWeapon();
    }
}
